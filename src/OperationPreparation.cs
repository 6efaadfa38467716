/*
 * Runs the operation preparation scene as a chain of stages, driven by UI buttons and by callbacks
 * from stethoColider, FirstAidCollisions and animations. Each button method acts only while its
 * flag is set, clears the flag, and often makes a tool the DragSprite that Update moves with the
 * pointer. Callbacks hide the finished tool, clear or change DragSprite, and set the next flag.
 * The stages run stethoscope left, then right, then cotton and bottle, injection cap, filling and
 * injection.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class  OperationPreparation: MonoBehaviour {

	public Canvas myCanvas;
	Vector2 pos;

	public GameObject bg;
	public GameObject nextButton;

	public GameObject character1;
	
	public GameObject DragSprite;


	public GameObject Bottle;
	public GameObject picker;
	public GameObject pickerWCotton;
	public GameObject pickerWCottonAnimation;
	public GameObject cotton;
	public GameObject injBCap;
	public GameObject injBottle;

	public GameObject stethoPositionLeft;
	public GameObject stethoPositionRight;

	public GameObject InjPointer;

	public GameObject BrainPointer;



	public GameObject injectionBtn;
	public GameObject injectionFilling;
	public GameObject injectionDrag;
	public GameObject injectionPerform;


	public bool pickerFlag;
	public bool injBCapFlag;
	public bool injectionBtnFlag;

	public Vector2 aPosition1 = new Vector2(3.0f,3.0f);

	public bool moveStethoLeftOnPos;

	public bool moveStethoRightOnPos;

	public bool stethoLeftPressable;
	public bool stethoRightPressable;


	public GameObject stethoWireLeft;
	public GameObject stethoWireRight;
	public GameObject ecgMachine;
	public GameObject ecgCurrent;

	int stageNumber;

	public GameObject sceneEndParticles;
	void Start () 
	{

	}

	void Update () 
	{
	

		// The drag lasts only while a button is held and a target is set; clearing DragSprite ends
		// it.
		if (Input.GetMouseButton(0) && DragSprite!=null) {
			RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
			DragSprite.transform.position = myCanvas.transform.TransformPoint(pos); 
		}


	}


	public void LeftStethoButton ()
	{
		if (stethoLeftPressable) {
			Debug.Log("button is pressing");
			
			// Stops the wire's animation before it becomes the drag target.
			stethoWireLeft.GetComponent<Animator>().enabled = false;
			stethoLeftPressable = false;
			
			
			stethoPositionLeft.SetActive(true);
			DragSprite = stethoWireLeft;
		}
	}

	public void RightStethoButton()
	{
		if (stethoRightPressable) {
			Debug.Log("button is pressing");
			
			stethoWireRight.GetComponent<Animator>().enabled = false;
			stethoRightPressable = false;
			
			
			stethoPositionRight.SetActive(true);
			DragSprite = stethoWireRight;
		}
	}
	



	public void pickerPressed()
	{
		// pickerFlag is set only by injBtnEnable, which stethoColider calls after the ECG
		// sequence.
		if (pickerFlag) 
		{
			Debug.Log("button is pressing");

			pickerFlag = false;

			picker.GetComponent<Animator>().enabled=false;
			cotton.GetComponent<Animator>().enabled=true;


			DragSprite = picker;
		}

	}

	public void InjectionBottleCapPressed()
	{
		// EnablebandageAndInj sets this flag. Opening the cap starts injectionBtn's animation and
		// arms its flag.
		if (injBCapFlag)
		{
			Debug.Log("button is pressing");

			injBCapFlag = false;
			injBCap.SetActive(false);
			
			injectionBtn.GetComponent<Animator>().enabled = true;
			injectionBtnFlag = true;
		}
	}

	public void injectionBtnPressed()
	{
		if (injectionBtnFlag)
		{
			Debug.Log("button is pressing");

			injectionBtnFlag = false;
			injectionBtn.SetActive(false);
			injectionFilling.SetActive(true);
		}
	}

	/// <summary>
	/// Called when the picker touches the cotton; it swaps both for the combined picker so the drag
	/// continues with it.
	/// </summary>
	public void EnablePickerWithCotton()
	{
		cotton.SetActive (false);
		picker.SetActive (false);

		pickerWCotton.SetActive (true);
		DragSprite = pickerWCotton;

	}

	public void EnablePickerAnimation()
	{
		pickerWCotton.SetActive (false);

		pickerWCottonAnimation.SetActive (true);
		

	}


	/// <summary>
	/// Ends the cotton step: hides the cotton animation and bottle and arms the cap.
	/// </summary>
	public void EnablebandageAndInj()
	{
		pickerWCottonAnimation.SetActive(false);

		Bottle.SetActive (false);

		injectionBtn.SetActive (true);
		
		injBottle.SetActive (true);
		
		injBCapFlag = true;
	}

	public void EnableInjDrag()
	{
		InjPointer.SetActive (true);
		injBottle.SetActive(false);
		// Stops the filling animation so the syringe can be dragged to InjPointer, whose collision
		// calls EnableInjectionAnimation.
		injectionFilling.GetComponent<Animator> ().enabled = false;


		DragSprite = injectionFilling;
	}
	
	public void EnablebandageAnimation()
	{
	



		injectionPerform.SetActive (false);


		nextButton.SetActive(true);
		sceneEndParticles.SetActive (true);
	}

	public void EnableInjectionAnimation()
	{
		injectionFilling.SetActive (false);
		injectionPerform.SetActive (true);
		InjPointer.SetActive (false);
	
	}

	public void EnableNextButton()
	{
		nextButton.SetActive(true);
		sceneEndParticles.SetActive (true);
	}

	public void changeScene()
	{
		Application.LoadLevel ("HairCuttingScene");
	}

	public void injBtnEnable()
	{
		picker.SetActive (true);
		cotton.SetActive (true);
		Bottle.SetActive (true);
		pickerFlag = true;
	}

	/// <summary>
	/// Hands the flow to the right stethoscope by starting its animation and arming its button.
	/// </summary>
	public void LeftStethoCollided()
	{
		Debug.Log ("colliding");
		DragSprite = null;
		stethoWireRight.GetComponent<Animator>().enabled = true;
		stethoRightPressable = true;
		stethoPositionLeft.SetActive (false);
	}
	/// <summary>
	/// stethoColider runs the ECG sequence that follows.
	/// </summary>
	public void RightStethoCollided()
	{
		Debug.Log ("colliding");
		DragSprite = null;
		stethoPositionRight.SetActive (false);
	}
}
