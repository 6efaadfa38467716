/*
 * Runs the closing step: the two openers move back in, the chest is closed, the needle stitches
 * the wound and the bandage covers it. Finishing records progress and loads the final scene. The
 * left opener button enables the right opener's collider, and the right button starts
 * CloseChestWithAni, which ends by showing the next tool. A needle hit runs MoveNeedleOut, which
 * stitches with a repeating sound and then advances the tool. A bandage hit runs MoveBandageOut,
 * which ends by showing the balloons and next button. Tool order is shared with the other scenes
 * through GameManager.Instance.ToolCounter.
 */
using UnityEngine;
using System.Collections;

public class SkinJoiningScene : MonoBehaviour {

	public GameObject needle;
	public GameObject woundStichingAni;
	public GameObject NeedlePointer;
	public GameObject bandageRoll;
	public GameObject bandage;
	public GameObject cutComplete;
	public GameObject leftOpener ;
	public GameObject rightOpener;
	public GameObject leftOpenerPointer;
	public GameObject rightOpenerPointer;
	public GameObject OpenChest ; 
	public GameObject nextButton ; 
	public GameObject Balloons;
	public GameObject [] gpTools ; 
	public tk2dCamera MyCamera;



	void Start () {


	}

	public void LeftOpenerBtnPressed (){
		leftOpener.GetComponent<moveTo>().enabled = true;
		leftOpenerPointer.SetActive (false);
		rightOpenerPointer.SetActive (true);
		// The right opener's collider is enabled only here, so it cannot be used before the left
		// one.
		rightOpener.GetComponent<BoxCollider> ().enabled = true;
	}
	public void RightOpenerBtnPressed (){
		rightOpenerPointer.SetActive (false);
		rightOpener.GetComponent<moveTo>().enabled = true;
		StartCoroutine (CloseChestWithAni());
	}
	public void NeedleBtnPressed (){
		NeedlePointer.SetActive (true);
	}
	public void BandageBtnPressed (){
		NeedlePointer.SetActive (true);
	}
	public void NeedleCollidedWithPointer (){
		NeedlePointer.SetActive (false);
		// The tween into the wound lasts 0.5 s; the coroutine waits 1 s, so the needle is in place
		// before it animates.
		iTween.MoveTo (needle, iTween.Hash ("x",0.26f, "y",2.5f, "time", 0.5f, "easeType",iTween.EaseType.linear));
		StartCoroutine (MoveNeedleOut());
	}
	public void BandageCollidedWithPointer (){
		NeedlePointer.SetActive (false);
		iTween.MoveTo (bandageRoll, iTween.Hash ("x",0.27f, "y",2.55f, "time", 0.5f, "easeType",iTween.EaseType.linear));
		StartCoroutine (MoveBandageOut());
	}
	IEnumerator MoveBandageOut(){
		yield return new WaitForSeconds (1f);
		bandageRoll.GetComponent<moveTo> ().enabled = true;
		bandage.SetActive (true);
		yield return new WaitForSeconds (4f);
		// The roll moves with moveTo for 4 s while the bandage shows, stops for 0.5 s, then leaves
		// the screen.
		bandageRoll.GetComponent<moveTo> ().enabled = false;
		yield return new WaitForSeconds (0.5f);
		bandageRoll.GetComponent<moveTo> ().MoveOutOfScreen = true;
		bandageRoll.GetComponent<moveTo> ().enabled = true;
		yield return new WaitForSeconds (1f);
		Balloons.SetActive (true);
		nextButton.SetActive (true);
	}

	IEnumerator MoveNeedleOut(){
		yield return new WaitForSeconds (1f);
		needle.GetComponent<Animator> ().enabled = true;
		yield return new WaitForSeconds (1f);
		// Plays the stitching sound once a second, starting 1 s from now, until CancelInvoke after
		// the 7 s wait.
		InvokeRepeating ("PlayStichingSound",1f,1);
		needle.GetComponent<moveTo>().enabled = true;
		woundStichingAni.SetActive (true);
		// The open chest is hidden while the stitching animation plays in its place.
		OpenChest.SetActive (false);
		yield return new WaitForSeconds (7f);
		// CancelInvoke with no arguments stops every pending Invoke on this component, not just
		// the sound.
		CancelInvoke ();
		needle.GetComponent<Animator> ().enabled = false;
		needle.GetComponent<moveTo> ().enabled = false;
		yield return new WaitForSeconds (1f);
		needle.GetComponent<moveTo> ().MoveOutOfScreen = true;
		needle.GetComponent<moveTo> ().enabled = true;
		yield return new WaitForSeconds (1f);
		callShowNextTool ();
	}
	IEnumerator CloseChestWithAni(){
		yield return new WaitForSeconds (1f);
		// Timeline from the button: zoom starts at 1 s, the chest objects swap at 3 s, zoomOut at
		// 5 s, and the next tool shows at 7 s.
		MyCamera.GetComponent<ZoomCamera>().enabled = true;
		yield return new WaitForSeconds (2f);
		cutComplete.SetActive (false);
		OpenChest.SetActive (true);
		yield return new WaitForSeconds (2f);
		MyCamera.GetComponent<ZoomCamera>().Zooming = Zoom.zoomOut;
		yield return new WaitForSeconds (2f);
		callShowNextTool ();
	}
	public void PlayStichingSound(){
		woundStichingAni.GetComponent<AudioSource> ().Play ();
	}


	public void callShowNextTool (){
		Debug.Log("show tool number = "+ GameManager.Instance.ToolCounter);
		// Example: a counter of 2 becomes 3, hiding gpTools[2] and showing gpTools[3].
		GameManager.Instance.ToolCounter = GameManager.Instance.ToolCounter + 1;
		gpTools[GameManager.Instance.ToolCounter-1].SetActive (false);
		gpTools [GameManager.Instance.ToolCounter].SetActive (true);
	}
	/// <summary>
	/// The selected stage is stored as progress unless a higher one is saved; StageSelection reads
	/// it to unlock stages.
	/// SurgeryCount is raised to at least 1 and never lowered here.
	/// </summary>
	public void NextScene (){
		GameManager.Instance.ToolCounter = 0;
		// Example: saved 1 and selected 3 gives 3; saved 2 and selected 1 keeps 2.
		GameManager.Instance.SaveplayerPrefs = Mathf.Max (GameManager.Instance.SaveplayerPrefs, GameManager.Instance.StageSelected);
		// PlayerPrefs.GetInt returns 0 for a missing key, so the first finished surgery stores 1.
		if (PlayerPrefs.GetInt ("SurgeryCount") < 1)
			PlayerPrefs.SetInt ("SurgeryCount", 1);
		Application.LoadLevel ("LastScene");
	}
	public void PreviousScene(){
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel ("RibsJoiningScene"); 

	}
}
