/*
 * While this object's box overlaps the patch on the head, the patch fades in a little each frame;
 * once it is opaque, this object is sent off-screen and the marker is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class CancerDetole : MonoBehaviour {

	public OperationScene OperationScene_Objects;
	public GameObject DetoleOnhead;
	public GameObject Marker;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (this.gameObject.GetComponent<BoxCollider2D>().bounds.Intersects(DetoleOnhead.GetComponent<BoxCollider2D>().bounds))
		{
			// Alpha rises by 0.01 per overlapping frame, so a patch starting at 0 needs about 100
			// frames; RGB is reset to white each time.
			if(DetoleOnhead.GetComponent<Image>().color.a<1)
			{
		     DetoleOnhead.GetComponent<Image>().color = new Color(1f,1f,1f,DetoleOnhead.GetComponent<Image>().color.a + .01f);
			}
			else
			{
				// Clearing DragSprite stops OperationScene.Update from moving this object, and
				// makes DetoleReleased skip sending it back.
				OperationScene_Objects.DragSprite = null;
				iTween.MoveTo (this.gameObject, iTween.Hash ("x", -100f, "time", .5f, "easetype", iTween.EaseType.linear));
				Marker.SetActive (true);
			}
		}
	}
}
