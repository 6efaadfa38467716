/*
 * Lets the player drag a tissue across the two water sprites under Water to wipe them away. Mouse
 * down swaps the mesh for TissueAfterPick and shows each water child's first child. Each drag
 * frame in which TissueAfterPick overlaps a water child fades that child's alpha by 0.005 while it
 * is above 0.3, then hides it. Once both children are at or below 0.3, isDone blocks further
 * input, and onComplete destroys Water, slides the tissue away and brings CottonBud in. Mouse up
 * before that returns the tissue to its rest point.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragTissue : MonoBehaviour {
	void OnMouseDown()
	{
		if (isDone) 
		{
		} 
		else 
		{
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

			// The offset between the object and the cursor keeps the grab point fixed under the
			// cursor while dragging.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			gameObject.GetComponent<ScaleTo> ().enabled = false; 
			gameObject.GetComponent<MeshRenderer> ().enabled=false;
			TissueAfterPick.SetActive (true);
			Water.transform.GetChild (0).transform.GetChild (0).gameObject.SetActive (true);
			Water.transform.GetChild (1).transform.GetChild (0).gameObject.SetActive (true);
		}
	}

	public GameObject Water;
	public GameObject CottonBud;


	void OnMouseUp()
	{
		if (isDone) 
		{
		} 
		else 
		{
			gameObject.GetComponent<ScaleTo> ().enabled = true; 
			iTween.MoveTo (gameObject, new Vector3 (0, -3.92f, 0), 0.2f);
			gameObject.GetComponent<MeshRenderer> ().enabled=true;
			TissueAfterPick.SetActive (false);
			gameObject.GetComponent<AudioSource> ().enabled = false;
		}
	}


	public GameObject TissueAfterPick;
	public GameObject MyCamera;
	void OnMouseDrag()
	{
		if (isDone)
			return;
		
		isCam = true;
		isZoomOut = false;



		Vector3 curScreenPoint   = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 Point = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		
		transform.position = Point;

		for (int i = 0; i < 2; i++) {
			if (TissueAfterPick.GetComponent<BoxCollider> ().bounds.Intersects (Water.transform.GetChild (i).GetComponent<BoxCollider> ().bounds)) {
				gameObject.GetComponent<AudioSource> ().enabled = true;

				// Starting from alpha 1, it takes about 140 overlapping frames to bring a sprite
				// down to 0.3.
				if (Water.transform.GetChild (i).GetComponent<tk2dSprite> ().color.a > 0.3f) {
					Water.transform.GetChild (i).GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, Water.transform.GetChild (i).GetComponent<tk2dSprite> ().color.a - 0.005f);
				} else if (Water.transform.GetChild (i).GetComponent<tk2dSprite> ().color.a <= 0.3f) {
					Water.transform.GetChild (i).transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = false;
					Water.transform.GetChild (i).GetComponent<MeshRenderer> ().enabled = false;
				}

			}
		}

		// This check runs every drag frame, and setting isDone before onComplete makes completion
		// happen once.
		if (Water.transform.GetChild (0).GetComponent<tk2dSprite> ().color.a <= 0.3f) {
			if (Water.transform.GetChild (1).GetComponent<tk2dSprite> ().color.a <= 0.3f) {
				isDone = true;
				onComplete ();
			}
		}

	}
	public void DestroyObect()
	{
		Destroy (gameObject);
	}


	private void onComplete()
	{
		Destroy (Water);
		gameObject.GetComponent<AudioSource>().enabled=false;
		iTween.MoveTo (gameObject, iTween.Hash ("x",-8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		// iTween calls DestroyObect by name when CottonBud arrives, so the tissue is removed only
		// then.
		iTween.MoveTo (CottonBud, iTween.Hash ("x",0f, "time", 1f,"easetype", iTween.EaseType.linear , "oncompletetarget", gameObject , "oncomplete" , "DestroyObect")); 
	}



	Vector3 screenPoint;
	Vector3 offset;


	bool isDone;

	bool isCam,isZoomOut;




}
