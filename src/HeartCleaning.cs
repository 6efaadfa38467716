/*
 * Runs a cleaning scene. Start logs an analytics event, and button handlers show pointer guides.
 * The picker goes from cotton to gel bottle by retargeting its drag component. Cotton contact
 * animates the draggable picker and fades the dirt, and the wound-cream step ends the scene with
 * balloons and a next button. GameManager.Instance.ToolCounter indexes gpTools for tool changes.
 */
using UnityEngine;
using System.Collections;
using Firebase.Analytics;
 
public class HeartCleaning : MonoBehaviour {

	public GameObject[] gpTools;
	public GameObject lazerGun   ;
	public GameObject Pointers ;
	public GameObject lazerFire;
	public GameObject lazerDot;
 	
 	public GameObject picker;
	public GameObject pickerDrag;
    public GameObject cotton;
    public GameObject gelBottle;
	public GameObject cap;
    public GameObject pointer;
	public GameObject Dirt;

	public GameObject CreamTube;
	public GameObject Drop;
	public GameObject creamOnWound;
	public GameObject WoundCreamTube;
	public GameObject woundPointer;
	public GameObject wound;
	public GameObject nextButton;
	public GameObject Balloons;

	void Start () 
	{
		// Sends one Firebase Analytics event each time this scene starts.
		FirebaseAnalytics.LogEvent("KidneyCleaningScene");
	}
	public void LazerBtnPressed()
	{
		Pointers.SetActive (true);
	}
	public void CreamBtnPressed()
	{
		Pointers.SetActive (true);

	}
	public void CapPressed()
	{
		cap.SetActive (false);
		picker.GetComponent<BoxCollider> ().enabled = true;
		picker.GetComponent<ScaleUpDown> ().enabled = true;
        cotton.GetComponent<ScaleUpDown>().enabled = true;
	}
	public void  DragPickerBtnPressed()
	{
		pointer.SetActive (true);
	}
	public void WoundCreamBtnPressed()
	{
		woundPointer.SetActive (true);
	}
	/// <summary>
	/// Same retargeting as the bone scene: the next drag hit on the gel bottle calls
	/// pickerCollidedWithBottle.
	/// </summary>
	public void pickerCollidedWithCotton()
	{
        picker.GetComponent<DragAndColide>().isDragging = false;
        cotton.SetActive(false);
        picker.GetComponent<tk2dSprite>().SetSprite ("picker2");
        picker.GetComponent<DragAndColide>().collisionObject = gelBottle;
        picker.GetComponent<DragAndColide>().targetFunction = "pickerCollidedWithBottle";
	}
	public void pickerCollidedWithBottle()
	{
        picker.transform.localScale = new Vector3(1, 1);
        gelBottle.GetComponent<BoxCollider>().enabled = false;
        picker.GetComponent<Animator>().enabled = true;
	}
	/// <summary>
	/// Starts the cleaning animation and the dirt fade together. It also needs gpTools[2] to carry
	/// an AudioSource.
	/// </summary>
	public void cottonIsColliding()
	{
		pointer.SetActive (false);
		pickerDrag.GetComponent<Animator>().enabled = true;
		Dirt.GetComponent<FadeOut> ().enabled = true;
		gpTools [2].GetComponent<AudioSource>().Play();
	}
	/// <summary>
	/// Pins the tube at a fixed local pose and shows its first child and the cream, before the
	/// timed removal.
	/// </summary>
	public void WoundCreamIsColliding()
	{
		woundPointer.SetActive (false);
		WoundCreamTube.transform.localPosition = new Vector3(1.83f,3.19f,1);
		WoundCreamTube.transform.localRotation = Quaternion.Euler(0,0,0);
		WoundCreamTube.transform.GetChild(0).gameObject.SetActive(true);
		creamOnWound.SetActive(true);
		StartCoroutine(MoveWoundCreamOut());
	}
	/// <summary>
	/// Waits 1.5 s, then hides the squeeze child, sends the tube off and pulses the wound; 1 s
	/// later the scene shows its finish buttons.
	/// </summary>
	IEnumerator MoveWoundCreamOut()
	{
		yield return new WaitForSeconds(1.5f);
		WoundCreamTube.transform.GetChild(0).gameObject.SetActive(false);
		WoundCreamTube.GetComponent<moveTo>().enabled = true;
		wound.GetComponent<ScaleUpDown>().enabled = true;
		yield return new WaitForSeconds(1.0f);
		Balloons.SetActive(true);
		nextButton.SetActive(true);
	}
	/// <summary>
	/// Example: counter 0 becomes 1, which hides gpTools[0] and shows gpTools[1].
	/// </summary>
	public void callShowNextTool () 
	{ 
		Debug.Log("show tool number = "+GameManager.Instance.ToolCounter);
		GameManager.Instance.ToolCounter++;
		gpTools [GameManager.Instance.ToolCounter-1].SetActive(false);
		gpTools [GameManager.Instance.ToolCounter].SetActive(true);
	}
	/// <summary>
	/// Resets the tool index but records no progress before loading the next scene.
	/// </summary>
	public void NextScene()
	{
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel("HeartReplaceScene");
	}
	public void PreviousScene()
	{
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel("RibsCuttingScene");
	}
	void LoadingImageDisappear()
	{
	}
	void ShowAdInterstitial()
    {
    }
}
