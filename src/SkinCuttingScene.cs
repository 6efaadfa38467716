/*
 * Runs the chest-opening step: each tool button shows that tool's pointer, and when the tool
 * reaches its pointer a collision callback plays the tool's animation. The marker then draws its
 * line, leaves the screen and advances to the next tool. The left opener must come before the
 * right one, and the right one opens the chest, zooms out and shows the balloons and next button.
 * Tools advance through GameManager.Instance.ToolCounter, which indexes gpTools and is reset to 0
 * whenever the scene is left.
 */
using UnityEngine;
using System.Collections;

public class SkinCuttingScene : MonoBehaviour {

	public GameObject marker ;
	public GameObject markerLine;
	public GameObject markerPointer;
	public GameObject scalpel ;
	public GameObject scalpelPointers;
	public GameObject cutComplete;
	public GameObject leftOpener ;
	public GameObject rightOpener;
	public GameObject leftOpenerPointer;
	public GameObject rightOpenerPointer;
	public GameObject OpenChest ; 
	public GameObject nextButton ; 
	public GameObject Balloons;
	/// <summary>
	/// Tool groups indexed by GameManager.Instance.ToolCounter; entry 2 also supplies the opener
	/// sound played on each opener hit.
	/// </summary>
	public GameObject [] gpTools ; 
	public tk2dCamera MyCamera;

	void Start () {
		Firebase.Analytics.FirebaseAnalytics.LogEvent ("SkinCuttingScene");
	}

	public void MarkerBtnPressed (){
		markerPointer.SetActive (true);
	}
	public void ScalpelBtnPressed (){
		scalpelPointers.SetActive (true);
	}
	public void LeftOpenerBtnPressed (){
		leftOpenerPointer.SetActive (true);
	}
	public void RightOpenerBtnPressed (){
		rightOpenerPointer.SetActive (true);
	}


	public void MarkerCollidedWithPointer (){
		markerPointer.SetActive (false);
		markerLine.SetActive (true);
		// moveTo is switched on here and off again by MoveMarkerOut, so the marker only moves
		// during the windows that coroutine allows.
		marker.GetComponent<moveTo> ().enabled = true;
		StartCoroutine (MoveMarkerOut ());
	}

	public void leftOpennerCollidedWithPointer(){
		gpTools [2].GetComponent<AudioSource> ().Play ();
		leftOpener.GetComponent<BoxCollider> ().enabled = false;
		leftOpenerPointer.SetActive (false);
		// Snaps the opener into a fixed pose; its collider was disabled on the line above so the
		// same opener cannot fire this callback twice.
		leftOpener.transform.localScale = new Vector3(1,1);
		leftOpener.transform.rotation = Quaternion.Euler(0,0,0);
		leftOpener.transform.localPosition = new Vector3(-1.25f,0.7f,0f);
		// The right opener is first activated here, which forces left-then-right order.
		rightOpener.SetActive (true);

	}
	public void RightOpennerCollidedWithPointer(){

		gpTools [2].GetComponent<AudioSource> ().Play ();
		rightOpener.GetComponent<BoxCollider> ().enabled = false;
		rightOpenerPointer.SetActive (false);
		rightOpener.transform.localScale = new Vector3(1,1);
		rightOpener.transform.rotation = Quaternion.Euler(0,0,0);
		rightOpener.transform.localPosition = new Vector3(1.38f,0.7f,0f);
		// Zoom starts here and OpenChestWithAni later switches it to zoomOut.
		MyCamera.GetComponent<ZoomCamera>().enabled = true;
		StartCoroutine (OpenChestWithAni());
	}
	/// <summary>
	/// Timeline after the hit: the marker moves 1.1 s, rests 3 s while the line sound plays, then
	/// moves off screen, and 1 s later the next tool is shown.
	/// </summary>
	IEnumerator MoveMarkerOut(){
		yield return new WaitForSeconds (1.1f);
		marker.GetComponent<moveTo> ().enabled = false;
		yield return new WaitForSeconds (3f);
		markerLine.GetComponent<AudioSource> ().Stop ();
		marker.GetComponent<moveTo> ().MoveOutOfScreen = true;
		marker.GetComponent<moveTo> ().enabled = true;
		// Invoke looks the method up by name, so renaming callShowNextTool breaks this call
		// silently.
		Invoke ("callShowNextTool", 1f);
	}
	IEnumerator OpenChestWithAni(){
		yield return new WaitForSeconds (3f);
		cutComplete.SetActive (false);
		OpenChest.SetActive (true);
		iTween.MoveTo (leftOpener, iTween.Hash ("x",-1.91f, "y", leftOpener.transform.position.y, "time", 1f, "easeType",iTween.EaseType.linear));
		// Both openers use the left opener's y so they slide apart at the same height over 1 s.
		iTween.MoveTo (rightOpener, iTween.Hash ("x",2.08f, "y", leftOpener.transform.position.y, "time", 1f, "easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds (2f);
		MyCamera.GetComponent<ZoomCamera>().Zooming = Zoom.zoomOut;
		yield return new WaitForSeconds (2f);
		Balloons.SetActive (true);
		nextButton.SetActive (true);
	}

	/// <summary>
	/// Example: with the counter at 0 it logs 0, becomes 1, hides gpTools[0] and shows gpTools[1].
	/// </summary>
	public void callShowNextTool (){
		Debug.Log ("show tool number = "+ GameManager.Instance.ToolCounter);
		GameManager.Instance.ToolCounter = GameManager.Instance.ToolCounter + 1;
		gpTools[GameManager.Instance.ToolCounter-1].SetActive (false);
		gpTools [GameManager.Instance.ToolCounter].SetActive (true);
	}

	public void NextScene (){
		// Resetting lets the next scene start from its first tool.
		GameManager.Instance.ToolCounter = 0;
		Debug.Log("Coming in 1 success"+GameManager.Instance.StageSelected);
		Application.LoadLevel ("RibsCuttingScene");
	}
	public void PreviousScene(){
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel ("CheckUp"); 

	}
}
