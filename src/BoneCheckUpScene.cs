/*
 * Runs a check-up scene as a chain of tool steps. Button handlers show pointer guides, and
 * collision handlers snap each tool into place. Coroutines then wait through timed animations
 * before moving on. GameManager.Instance.ToolCounter is the shared step index into gpTools, and
 * callShowNextTool swaps the visible tool. The stethoscope must go left first, because only the
 * left handler reveals the right one, and only the right one starts the scan. The picker goes cap,
 * then cotton, then gel bottle. Both exits reset the counter before loading StageSelection.
 */
using UnityEngine;
using System.Collections;
 
public class BoneCheckUpScene : MonoBehaviour {

	/// <summary>
	/// Indexed by GameManager.Instance.ToolCounter, so it needs an entry for the highest counter
	/// the scene reaches. Entries 2 and 3 must also carry an AudioSource.
	/// </summary>
	public GameObject[]  gpTools;
	public GameObject stethoLeft;
 	public GameObject stethoRight;
 	public GameObject stethoLeftPointer;
 	public GameObject stethoRightPointer;
	public GameObject ScanMachine;
	public GameObject current;
	public GameObject stethoTool;
 	
 	public GameObject picker;
    public GameObject cotton;
    public GameObject gelBottle;
	public GameObject cap;
	public GameObject gel;
    public GameObject pointer;

	public GameObject injectionPerform;
	public GameObject injectionBtn;
	public GameObject injectionPointer;

	public GameObject oxyWire;
	public GameObject oxyPointer;

	public GameObject electrodes;
	public GameObject xrayPointer;
	public GameObject xray_machine;


	public GameObject Balloons;
	public GameObject nextButton;

	void Start () 
	{
		
	}

	public void  stethoLeftBtnPressed()
	{
		stethoLeftPointer.SetActive (true);	
	}
	public void  stethoRightBtnPressed()
	{
		stethoRightPointer.SetActive (true);	
	}
	/// <summary>
	/// The picker's collider and pulsing are enabled only here, so it cannot be picked up until the
	/// cap is removed.
	/// </summary>
	public void CapPressed()
	{
		cap.SetActive (false);
		picker.GetComponent<BoxCollider> ().enabled = true;
		picker.GetComponent<ScaleUpDown> ().enabled = true;
        cotton.GetComponent<ScaleUpDown>().enabled = true;
	}
	public void injectionBtnPressed()
	{
		injectionPointer.SetActive (true);
	}
	public void OxyBtnPressed()
	{
		oxyPointer.SetActive (true);
	}

	public void ElectrodeBtnPressed()
	{
		xrayPointer.SetActive (true);
	}
	/// <summary>
	/// Disabling the collider stops a second hit. Pinning the stethoscope and only then activating
	/// stethoRight makes the right step depend on the left.
	/// </summary>
	public void leftStethoCollidedWithPointer()
	{
		stethoTool.GetComponent<AudioSource>().Play();
		stethoLeft.GetComponent<BoxCollider>().enabled = false;
		stethoLeft.transform.localPosition = new Vector3(-0.55f,-3.01f,1);
		stethoLeftPointer.SetActive (false);
		stethoRight.SetActive (true);
	}
	/// <summary>
	/// The final stethoscope step. It parks the right piece, activates the scan machine and starts
	/// the timed scan that later advances the tool.
	/// </summary>
	public void rightStethoCollidedWithPointer()
	{
		stethoTool.GetComponent<AudioSource>().Play();
		stethoRight.GetComponent<BoxCollider>().enabled = false;
		stethoRight.transform.localPosition = new Vector3(0.63f,-3.04f,1);
		stethoRightPointer.SetActive (false);
		ScanMachine.SetActive (true);
		StartCoroutine (ActivateScanningCurrent());
	}

	public void InjectionCollidedWithPointer()
	{
		injectionBtn.SetActive (false);
		injectionPointer.SetActive (false);
		injectionPerform.SetActive (true);
	}
	/// <summary>
	/// Retargets the same DragAndColide from the cotton to the gel bottle. The next hit therefore
	/// calls pickerCollidedWithBottle by name instead of this method.
	/// </summary>
	public void pickerCollidedWithCotton()
	{
        picker.GetComponent<DragAndColide>().isDragging = false;
        cotton.SetActive(false);
        picker.GetComponent<tk2dSprite>().SetSprite ("picker2");
        picker.GetComponent<DragAndColide>().collisionObject = gelBottle;
        picker.GetComponent<DragAndColide>().targetFunction = "pickerCollidedWithBottle";
	}
	/// <summary>
	/// Turning off the bottle's collider prevents repeat hits, and enabling the Animator starts the
	/// picker animation.
	/// </summary>
	public void pickerCollidedWithBottle()
	{
        picker.transform.localScale = new Vector3(1, 1);
        gelBottle.GetComponent<BoxCollider>().enabled = false;
        picker.GetComponent<Animator>().enabled = true;
	}
	/// <summary>
	/// The tool 3 sound starts here, restarts in MoveOxyOut after 1.1 s and is stopped 3 s after
	/// that.
	/// </summary>
	public void OxyWireCollidedWithPointer()
	{
		gpTools [3].GetComponent<AudioSource>().Play();
		oxyPointer.SetActive (false);
		oxyWire.transform.localScale = new Vector3  (1,1);
		oxyWire.GetComponent<moveTo>().enabled = true;
		StartCoroutine (MoveOxyOut());
	}

	public void electrodeCollidedWithPointer()
	{
		xrayPointer.SetActive (false);
		electrodes.transform.localScale = new Vector3  (1,1);
		electrodes.GetComponent<moveTo>().enabled = true;
		StartCoroutine (MoveElectrodesOut());
	}
	/// <summary>
	/// Timeline: at 1 s the machine stops and the current shows; at 5 s the current hides and the
	/// machine and both stethoscopes move off (the right one off the right edge); at 6 s the next
	/// tool appears.
	/// </summary>
	IEnumerator ActivateScanningCurrent()
	{
		yield return new WaitForSeconds(1.0f);
		ScanMachine.GetComponent<moveTo> ().enabled = false;
		current.SetActive (true);
		yield return new WaitForSeconds(4.0f);
		current.SetActive (false);
		ScanMachine.GetComponent<moveTo> ().MoveOutOfScreen  = true;
		ScanMachine.GetComponent<moveTo> ().enabled = true;
		stethoLeft.GetComponent<moveTo> ().MoveOutOfScreen  = true;
		stethoLeft.GetComponent<moveTo> ().enabled = true;
		stethoRight.GetComponent<moveTo> ().MoveOutOfScreenRight  = true;
		stethoRight.GetComponent<moveTo> ().enabled = true;
		yield return new WaitForSeconds(1.0f);
		callShowNextTool ();

	}

	/// <summary>
	/// Timeline: at 1.1 s the electrodes stop and the x-ray appears; at 3.1 s its first child
	/// shows; at 6.1 s it moves; at 7.1 s the electrodes leave right. This step ends the scene with
	/// the balloons and next button instead of advancing.
	/// </summary>
	IEnumerator MoveElectrodesOut()
	{
		yield return new WaitForSeconds(1.1f);
		electrodes.GetComponent<moveTo>().enabled = false;
		xray_machine.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		xray_machine.transform.GetChild (0).gameObject.SetActive(true);
		yield return new WaitForSeconds(3.0f);
		xray_machine.GetComponent<moveTo>().enabled = true;
		yield return new WaitForSeconds(1.0f);
		electrodes.GetComponent<moveTo>().MoveOutOfScreenRight  = true;
		electrodes.GetComponent<moveTo>().enabled = true;
		Balloons.SetActive(true);
		nextButton.SetActive (true);
	}

	/// <summary>
	/// Stops the wire after 1.1 s, plays the tool 3 sound for 3 s, then sends the wire off screen
	/// and advances.
	/// </summary>
	IEnumerator MoveOxyOut()
	{
		yield return new WaitForSeconds(1.1f);
		gpTools [3].GetComponent<AudioSource>().Play();
		oxyWire.GetComponent<moveTo>().enabled = false;
		yield return new WaitForSeconds(3.0f);
		gpTools [3].GetComponent<AudioSource>().Stop();
		oxyWire.GetComponent<moveTo>().MoveOutOfScreen  = true;
		oxyWire.GetComponent<moveTo>().enabled = true;
		callShowNextTool();
	}

	/// <summary>
	/// Logs the counter before incrementing it. Example: counter 1 becomes 2, which hides
	/// gpTools[1] and shows gpTools[2].
	/// </summary>
	public void  callShowNextTool () 
	{ 
		Debug.Log("show tool number = "+GameManager.Instance.ToolCounter);
		GameManager.Instance.ToolCounter++;
		gpTools [GameManager.Instance.ToolCounter-1].SetActive(false);
		gpTools [GameManager.Instance.ToolCounter].SetActive(true);
	}
	/// <summary>
	/// Progress only grows: stored 3 with stage 2 selected stays 3, while stored 1 with stage 2
	/// becomes 2.
	/// </summary>
	public void NextScene()
	{
		GameManager.Instance.ToolCounter = 0;
		GameManager.Instance.SaveplayerPrefs = Mathf.Max (GameManager.Instance.SaveplayerPrefs, GameManager.Instance.StageSelected);
		Application.LoadLevel("StageSelection");
	}
	/// <summary>
	/// Resets the step index but leaves saved progress unchanged.
	/// </summary>
	public void  PreviousScene()
	{
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel("StageSelection");
	}
}
