/*
 * Lets the player drag a bandage tool onto a pointer target. On a hit, the tool locks, snaps to a
 * start point, rotates and sweeps across for 3 seconds while the Bandage object grows. When the
 * growth ends, balloons appear, the Next button slides in, the tool slides away, and this script
 * removes itself. isDrag turns off all mouse handling once the target is reached.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class DragBandage : MonoBehaviour {
	
	
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject Bandage;
	public GameObject Baloons;
	public GameObject NextButton;

	bool isDrag = false;

	void OnMouseDown()
	{
		if(isDrag == false)
		{
			
			screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
			// offset keeps the grab point relative to the tool, so the tool does not jump to
			// centre on the cursor. The z value of 0 matches the one used while dragging.
			offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			iTween.Pause (this.gameObject, "ScaleTo");
			Pointer.SetActive (true);

		}
	}


	void OnMouseUp()
	{
		if(isDrag == false)
		{
			iTween.Resume (this.gameObject, "ScaleTo");
			// If the tool is released short of the target, it returns to its rest spot at (0,
			// -3.98, 0) and its idle scaling resumes.
			iTween.MoveTo(this.gameObject, new Vector3(0,-3.98f,0), 0.2f);
			Pointer.SetActive (false);
		}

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
			Pointer.SetActive (false);
			iTween.RotateTo(this.gameObject, new Vector3(0,0, -127),0.2f);
			this.gameObject.transform.position = new Vector3(-1.2f, 2.23f, 0);
			// isDrag is set before the tweens start, so drag and release events are ignored during
			// the 3-second sweep.
			isDrag = true;

			iTween.MoveTo(this.gameObject, iTween.Hash("x", 1.18f, "y", -0.41f, "time", 3f, "easetype", iTween.EaseType.linear));
			// Bandage's y-scale grows to 1 over the same 3 seconds as the tool's move. Its
			// completion callback calls onComplete on this object.
			iTween.ScaleTo(Bandage, iTween.Hash("y", 1f, "time", 3f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
		}
	}
	

	void onComplete()
	{
		Baloons.SetActive (true);
		iTween.MoveTo(NextButton, iTween.Hash("x", 2.33f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(this.gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		// Removing only this component keeps the object visible while it slides off to x = -8.
		Destroy (this.gameObject.GetComponent<DragBandage>());
	}
}
