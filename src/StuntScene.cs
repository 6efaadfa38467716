/*
 * Runs a chest surgery scene in timed steps. The left opener is placed by drag collision, and only
 * that reveals the right one. Placing the right opener enables ZoomCamera and opens the chest. The
 * stunt step closes the chest and zooms in, then offers removal of the openers, left before right.
 * Removing the right opener plays the vein-closing animation, and the needle step stitches and
 * finishes. Coroutines chain fixed waits and set ZoomCamera.Zooming, while
 * GameManager.Instance.ToolCounter indexes gpTools.
 */
using UnityEngine;
using System.Collections;
 
public class StuntScene : MonoBehaviour {
 
	public GameObject[]  gpTools;
	public GameObject Pointers;
	public GameObject scalpel;
	public GameObject scalpelCuts;
 	public GameObject woundPointers;
 	public GameObject cutComplete;
 	public GameObject leftOpener;
 	public GameObject rightOpener;
 	public GameObject leftOpenerPointer;
 	public GameObject rightOpenerPointer;
 	public GameObject OpenChest;
 	public GameObject CreamTube;
 	public GameObject Drop;
 	public GameObject stunt;
 	public GameObject closeVein;
 	public GameObject needle;
 	public GameObject woundStichingAni;
 	/// <summary>
 	/// Its ZoomCamera is enabled once the right opener is placed. The coroutines then switch
 	/// Zooming between zoomIn and zoomOut.
 	/// </summary>
 	public tk2dCamera MyCamera;
	public GameObject nextButton;
	public GameObject Balloons;
	public GameObject lodingImage;

	void Start () 
	{
		
	}
	public void CreamBtnPressed()
	{
		Pointers.SetActive (true);
			
	}
	public void ScalpelBtnPressed()
	{
		woundPointers.SetActive (true);	
	}
	public void LeftOpenerBtnPressed()
	{
		leftOpenerPointer.SetActive (true);	
	}
	public void RightOpenerBtnPressed()
	{
		rightOpenerPointer.SetActive (true);	
	}
	public void StuntBtnPressed()
	{
		woundPointers.SetActive (true);	
	}
	/// <summary>
	/// Moves the left opener out, then moves the pointer to the right opener and enables its
	/// button, so the right one is removed second.
	/// </summary>
	public void RemoveLeftOpenerBtnPressed()
	{
		leftOpener.GetComponent<moveTo>().enabled = true;
		leftOpenerPointer.SetActive (false);
		rightOpenerPointer.SetActive (true);
		rightOpener.GetComponent<tk2dButton>().enabled = true;
	}
	/// <summary>
	/// Removing the right opener starts the vein-closing sequence, which later advances the tool.
	/// </summary>
	public void RemoveRightOpenerBtnPressed()
	{
		rightOpenerPointer.SetActive (false);
		rightOpener.GetComponent<moveTo>().enabled = true;
		StartCoroutine (VeinCloseWithAni());
	}
	public void NeedleBtnPressed()
	{
		woundPointers.SetActive (true);	
	}
	/// <summary>
	/// Tweens the needle to (-1.43, 2.44) over 0.5 s before the stitching coroutine takes over.
	/// </summary>
	public void NeedleCollidedWithPointer()
	{
		woundPointers.SetActive (false);
		iTween.MoveTo (needle,iTween.Hash("x",-1.43f,"y",2.44f,"time",0.5f,"easeType",iTween.EaseType.linear));
		StartCoroutine (MoveNeedleOut());
	}

	/// <summary>
	/// Swaps the open chest for the closing vein and starts the zoom-in, which leads to the
	/// opener-removal prompts.
	/// </summary>
	public void StuntCollidedWithPointer()
	{
		stunt.SetActive (false);
		woundPointers.SetActive (false);
	    OpenChest.SetActive (false);
		closeVein.SetActive (true);
		StartCoroutine (zoomcameraOnCut ());
	}
	/// <summary>
	/// Disables dragging and snaps the left opener upright at (-1.69, 0.23) with scale 1. Only then
	/// is the right opener shown.
	/// </summary>
	public void leftOpennerCollidedWithPointer()
	{
		gpTools [2].GetComponent<AudioSource>().Play ();
		leftOpener.GetComponent<DragAndColide>().enabled = false;
		leftOpenerPointer.SetActive (false);
		leftOpener.transform.localScale = new Vector3 (1, 1);
		leftOpener.transform.rotation = Quaternion.Euler (0,0,0);
		leftOpener.transform.localPosition  = new Vector3 (-1.69f, 0.23f, 0);
		rightOpener.SetActive (true);
	}
	/// <summary>
	/// Placing the right opener enables the camera zoom and starts the chest-opening timeline.
	/// </summary>
	public void RightOpennerCollidedWithPointer()
	{
		rightOpener.GetComponent<DragAndColide>().enabled = false;
		rightOpenerPointer.SetActive (false);
		rightOpener.transform.localScale = new Vector3 (1, 1);
		rightOpener.transform.rotation = Quaternion.Euler (0,0,0);
		rightOpener.transform.localPosition = new Vector3 (0.25f, 0.27f, 0);
		MyCamera.GetComponent<ZoomCamera> ().enabled = true;
		StartCoroutine (OpenChestWithAni ());
	}
	public void  PlayStichingSound()
	{
		
		woundStichingAni.GetComponent<AudioSource>().Play();
	}
	/// <summary>
	/// Timeline: at 1 s the vein sprite animation and sound start; at 3 s the camera zooms out; at
	/// 5 s the tool advances.
	/// </summary>
	IEnumerator  VeinCloseWithAni() 
	{
		yield return new WaitForSeconds(1.0f);
		closeVein.GetComponent<tk2dSpriteAnimator>().enabled = true;
		closeVein.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(2.0f);
        MyCamera.GetComponent<ZoomCamera> ().Zooming = Zoom.zoomOut;
		yield return new WaitForSeconds(2.0f);
		callShowNextTool ();
	}
	/// <summary>
	/// One second after the stunt step the camera zooms in; 2 s later the left opener becomes
	/// pressable for removal.
	/// </summary>
	IEnumerator zoomcameraOnCut()
	{
		yield return new WaitForSeconds(1.0f);
		MyCamera.GetComponent<ZoomCamera> ().Zooming = Zoom.zoomIn;
		yield return new WaitForSeconds(2.0f);
		leftOpenerPointer.SetActive (true);
		leftOpener.GetComponent<tk2dButton>().enabled = true;

	}
	/// <summary>
	/// Timeline: at 2 s the cut sprite gives way to the open chest and both openers spread apart
	/// over 1 s; at 4 s the camera zooms out; at 6 s the tool advances.
	/// </summary>
	IEnumerator OpenChestWithAni()
	{
		yield return new WaitForSeconds(2.0f);
		cutComplete.SetActive (false);
		OpenChest.SetActive (true);
		iTween.MoveTo (leftOpener,iTween.Hash("x",-2.17f,"y",0.15,"time",1f,"easeType",iTween.EaseType.linear));
		iTween.MoveTo (rightOpener,iTween.Hash("x",0.76f,"y",0.37,"time",1f,"easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds(2.0f);
		MyCamera.GetComponent<ZoomCamera> ().Zooming = Zoom.zoomOut;
		yield return new WaitForSeconds(2.0f);
		callShowNextTool ();

	}
	/// <summary>
	/// Timeline: the needle animates at 1 s; at 2 s it moves, stitching shows and the sound repeats
	/// each second from 3 s; at 9 s CancelInvoke stops all of this behaviour's invokes; at 10 s the
	/// needle leaves; at 11 s it hides and the finish buttons show.
	/// </summary>
	IEnumerator MoveNeedleOut()
	{
		yield return new WaitForSeconds(1.0f);
		needle.GetComponent<Animator>().enabled = true;
		yield return new WaitForSeconds(1.0f);
		needle.GetComponent<moveTo>().enabled = true;
 		woundStichingAni.SetActive (true);
		InvokeRepeating ("PlayStichingSound", 1.0f, 1.0f);
		closeVein.SetActive (false);
		yield return new WaitForSeconds(7.0f);
		CancelInvoke ();
		needle.GetComponent<Animator>().enabled = false;
		needle.GetComponent<moveTo>().enabled = false;
		yield return new WaitForSeconds(1.0f);
		needle.GetComponent<moveTo>().MoveOutOfScreen  = true;
		needle.GetComponent<moveTo>().enabled = true;
		yield return new WaitForSeconds(1.0f);
		needle.SetActive (false);
		Balloons.SetActive (true);
		nextButton.SetActive(true);
	}
	/// <summary>
	/// Shows the new tool first, then hides the previous one except when reaching step 3. Example:
	/// 1 to 2 hides gpTools[1], but 2 to 3 leaves gpTools[2] visible beside gpTools[3].
	/// </summary>
	public void  callShowNextTool () 
	{ 
		Debug.Log("show tool number = "+GameManager.Instance.ToolCounter);
		GameManager.Instance.ToolCounter++;
		gpTools [GameManager.Instance.ToolCounter].SetActive(true);
		if (GameManager.Instance.ToolCounter != 3) {
			gpTools [GameManager.Instance.ToolCounter-1].SetActive(false);
		}
	}
	/// <summary>
	/// Resets the counter so the next scene starts at tool 0, then records the selected stage, if higher,
	/// before loading.
	/// </summary>
	public void NextScene()
	{
		GameManager.Instance.ToolCounter = 0;
		GameManager.Instance.SaveplayerPrefs = Mathf.Max (GameManager.Instance.SaveplayerPrefs, GameManager.Instance.StageSelected);
		Application.LoadLevel("LevelSelection");
	}
	/// <summary>
	/// Resets the step index without touching saved progress.
	/// </summary>
	public void  PreviousScene()
	{
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel("LevelSelection");
	}
}
