/*
 * Reacts to trigger entries by matching the names of this object and the other collider, and moves
 * the operation forward through OperationScene. Some matches start timed coroutines that reveal
 * later objects. Objects tagged "stich" count the needle's touches on GameManager, and the eighth
 * touch ends the scene.
 */
using UnityEngine;
using System.Collections;

public class operationCollisions : MonoBehaviour {

	public OperationScene OperationScene_Objects;
	public GameObject DetoleOnHead;

	void OnTriggerEnter2D(Collider2D other)
	{
		// Only exact name pairs act; any other pair does nothing.
		if (other.transform.name == "picker"  && this.transform.name == "cotton") 
		{
			Debug.Log ("colliding");	
			OperationScene_Objects.EnablePickerWithCotton();
		
		} else if (other.transform.name == "pickerWithCottonTray"  && this.transform.name == "bottle") 
		{
			Debug.Log ("colliding");	
			OperationScene_Objects.EnablePickerAnimation();
			StartCoroutine(showYellowCotton());
		} 
		else if (other.transform.name == "stethoPointerRight"  && this.transform.name == "stethoRight") 
		{
			// Turning off this collider keeps the branch from firing again.
			this.gameObject.GetComponent<BoxCollider2D>().enabled=false;
			OperationScene_Objects.RightStethoCollided();
			StartCoroutine(showECGmachine());
		}
		else if (other.transform.name == "brainPointer"  && this.transform.name == "TweezerGP") 
		{
			// Clearing the drag leaves the tweezer in place while its animation plays; its own
			// collider is turned off so it fires once.
			OperationScene_Objects.DragSprite= null;
			this.gameObject.GetComponent<BoxCollider2D>().enabled=false;
			OperationScene_Objects.tweezerGP.GetComponent<Animator>().enabled=true;
			OperationScene_Objects.BrainEffectedPart.SetActive(false);
			OperationScene_Objects.BrainPointer.SetActive(false);
		}
		else if (other.transform.name == "inSkinStatic"  && this.transform.name == "boneButton") 
		{
			OperationScene_Objects.boneApplied();
		}
		else if (other.transform.name == "needleGP"  && this.transform.tag == "stich") 
		{
			// The count lives on GameManager; OperationScene.Start clears it each time the scene
			// is played.
			GameManager.Instance.stichesCount += 1;
			// The count is incremented before use as an index, so stitches 1 to 7 reveal
			// stiches[1] to stiches[7] and element 0 is never shown here; the eighth makes the
			// count 8, skips the array and schedules the next button.
			if(GameManager.Instance.stichesCount<8)
			{
				OperationScene_Objects.stiches[GameManager.Instance.stichesCount].SetActive(true);
			}
			OperationScene_Objects.DragSprite = null;
			OperationScene_Objects.needleGP.GetComponent<BoxCollider2D>().enabled = false;
			OperationScene_Objects.needleGP.GetComponent<Animator>().enabled = true;
			// This stitch hides its first child, turns off its collider so it counts once, and
			// starts its own animation.
			this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			this.gameObject.GetComponent<Animator>().enabled = true;
			if(GameManager.Instance.stichesCount>=8){
				StartCoroutine(showNextButton());
			}
		}
	}

	IEnumerator showYellowCotton()
	{
		// Yellow cotton shows 2 s after the bottle touch, and the patch on the head 6 s after it.
		yield return new WaitForSeconds (2f);
	OperationScene_Objects.pickerWYellowCotton.SetActive(true);
		yield return new WaitForSeconds (4f);
	OperationScene_Objects.detolOnHead.SetActive (true);
}
	IEnumerator showECGmachine()
	{
		// Timeline: machine at 1.5 s, ECG current with sound at 2 s, machine hidden and brain
		// pointer shown at 5.5 s, tweezer step at 6.5 s.
		yield return new WaitForSeconds (1.5f);
		OperationScene_Objects.ecgMachine.SetActive (true);
		yield return new WaitForSeconds (.5f);
		OperationScene_Objects.ecgCurrent.SetActive (true);
		OperationScene_Objects.ecgCurrent.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds (3.5f);
		OperationScene_Objects.ecgMachine.SetActive (false);
		OperationScene_Objects.stethoWireRight.GetComponent<UnityEngine.UI.Image> ().enabled = false;
		OperationScene_Objects.BrainPointer.SetActive(true);
		yield return new WaitForSeconds (1f);
		OperationScene_Objects.DisableECG ();
	}
	IEnumerator showNextButton()
	{
		// After a 2 s pause the needle is hidden and the next button and end particles appear.
		yield return new WaitForSeconds (2f);
		OperationScene_Objects.needleGP.SetActive(false);
		OperationScene_Objects.nextButton.SetActive (true);
		OperationScene_Objects.sceneEndParticles.SetActive (true);
	}
}
