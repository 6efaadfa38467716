using UnityEngine;

/// <summary>
/// Draggable gun: releasing it fires from its current position, dragging moves it only along x.
/// </summary>
public class GunFire : MonoBehaviour {
	private Vector3 screenPoint;

	private Vector3 offset;

	private MiniGame objScript;

	// Use this for initialization
	void Start () {
	
		//find the my MiniGame script
		objScript = FindObjectOfType(typeof(MiniGame)) as MiniGame;

	}


	void OnMouseUp ()
	{

		// Depth is captured on release and reused by the next drag, so a drag before the first
		// release uses depth 0.
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

		//call firepressed from miniGame script, pass the current gun postion
		objScript.firePressed(gameObject.transform.position);

		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		
	}

	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		// x is clamped to [-2.61, 2.61] and z forced to 0; y never changes.
		transform.position = new Vector3( Mathf.Clamp(curPosition.x,-2.61f,2.61f), gameObject.transform.position.y, 0);


	}
}
