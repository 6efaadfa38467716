using UnityEngine;

public enum Zoom { zoomIn, zoomOut }

/// <summary>
/// While enabled, moves the tk2dCamera's zoom towards zoomed in or back to normal, as Zooming says.
/// </summary>
public class ZoomCamera : MonoBehaviour {

	public Zoom Zooming = Zoom.zoomIn;

	void Update () {
		tk2dCamera camera = GetComponent<tk2dCamera> ();
		camera.ZoomFactor = Mathf.Clamp (camera.ZoomFactor + (Zooming == Zoom.zoomIn ? 0.01f : -0.01f), 1, 1.5f);
	}
}
