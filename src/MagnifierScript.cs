/*
 * Lets the player drag a magnifier onto Pointer. Pressing restores full scale, straightens it and
 * moves Pointer to the origin. Releasing without a hit shrinks it, tilts it back and returns it to
 * rest. When its collider meets Pointer's during a drag, both flags lock it, and it snaps to the
 * origin and grows to scale 5 in x and y over two seconds, after which onComplete loads the next
 * scene.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class MagnifierScript : MonoBehaviour {
	void OnMouseDown()
	{
		if (iscollide) {
		} else {
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));

			gameObject.GetComponent<ScaleTo> ().enabled = false; 
		
			gameObject.transform.localScale = new Vector3(1f,1f,1f);
			iTween.RotateTo (gameObject, new Vector3 (0,0,0), .3f);

			Pointer.transform.position = new Vector3 (0f, 0f, 0f);


		}


	}


	public GameObject Pointer;
	void OnMouseUp()
	{
		if (iscollide) {
			
		} else {
			gameObject.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
			iTween.RotateTo (gameObject, new Vector3 (0,0,50f), .3f);

			gameObject.GetComponent<ScaleTo> ().enabled = true; 

			iTween.MoveTo (gameObject, new Vector3 (0, -3.98f, 0), .3f);
		}
	}



	void OnMouseDrag()
	{
		if (isDrag)
			return;

		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f);

		Vector3 Point = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;


		transform.position = Point;

		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			isDrag = true;
			iscollide = true;
		

			gameObject.transform.position = new Vector3 (0f, 0f, 0f);



			// iTween calls onComplete by name when this scale tween ends.
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 5f, "y", 5f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
		}
			

	}
	private void onComplete()
	{
		// The public flag picks the scene: true loads GermKilling and false loads MiniGame.
		if (isMouthCleaning) {
			Application.LoadLevel ("GermKilling");
		} else {
			Application.LoadLevel ("MiniGame");
		}
	}



	Vector3 screenPoint;
	Vector3 offset;

	bool isDrag;

	public bool isMouthCleaning;

	bool iscollide;
}
