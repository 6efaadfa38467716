/*
 * Runs the stitching step. The player drags a needle onto a pointer target, and the needle snaps
 * toward the wound. It then plays its Animator and the stitch animation while moving for 7
 * seconds. Finally it slides away while Bandage slides in to x = 0. Completion callbacks chain the
 * stages: the snap move calls StitchWound, and the 7-second move calls onComplete.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class DragPin : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject WoundStitchAnim;
	public GameObject Wound;
	public GameObject Bandage;
	bool isDrag = false;

	void OnMouseDown()
	{
		if(isDrag == false)
		{
			
			screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
			offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			iTween.Pause (this.gameObject, "ScaleTo");
			Pointer.SetActive (true);
			
		}
	}

	void OnMouseUp()
	{
		if(isDrag == false)
		{
			// On an early release the needle returns to its rest spot at (0, -4.45) and resumes
			// its idle scaling.
			iTween.MoveTo(this.gameObject, iTween.Hash("x", 0f, "y", -4.45f, "time", 0.3f));
			iTween.Resume (this.gameObject, "ScaleTo");
			Pointer.SetActive (false);
		}
		
	}

	public void StitchWound()
	{
		this.gameObject.GetComponent<Animator>().enabled =  true;
		iTween.MoveTo(this.gameObject, iTween.Hash("x", 2.03, "y", -0.77, "time", 7f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
		WoundStitchAnim.SetActive (true);
		// The wound is hidden 1.5 seconds into the 7-second stitch. onComplete hides it again,
		// which changes nothing if it is already inactive.
		Invoke ("RemoveWound", 1.5f);
	}
	
	void OnMouseDrag()
	{
		if(isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		
		if(this.gameObject.GetComponent<BoxCollider>().bounds.Intersects( Pointer.GetComponent<BoxCollider>().bounds ) == true)
		{
			iTween.MoveTo(this.gameObject, iTween.Hash("x", -1.23f, "y", 2.03f, "time", 0.5f, "oncompletetarget", this.gameObject, "oncomplete", "StitchWound"));
			Pointer.SetActive (false);
			// Setting isDrag here stops OnMouseDrag and OnMouseUp from moving the needle while the
			// snap and stitch tweens run.
			isDrag = true;
			
		}
	}

	public void RemoveWound()
	{
		Wound.SetActive (false);
	}

	void onComplete()
	{
		// Disabling the AudioSource stops the stitch sound once the needle finishes its move.
		WoundStitchAnim.GetComponent<AudioSource>().enabled = false;
		Wound.SetActive (false);
		iTween.MoveTo(this.gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(Bandage, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		Destroy (this.gameObject.GetComponent<DragPin>());
	}
}
