/*
 * Forwards trigger hits and animation callbacks to OperationPreparation. A trigger checks both
 * this object's name and the other collider's name to pick which preparation step to advance. The
 * public Call methods relay to the matching step.
 */
using UnityEngine;
using System.Collections;

public class FirstAidCollisions : MonoBehaviour {

	public OperationPreparation OperationPreparation_Objects;
	// Use this for initialization
	void Start () 
	{				
	}
	


	void OnTriggerEnter2D(Collider2D other)
	{
		// Both names must match exactly; any other pairing is ignored.
		if (other.transform.name == "picker" && this.transform.name =="cotton") 
		{
			Debug.Log ("colliding");
			OperationPreparation_Objects.EnablePickerWithCotton ();
		}
		else if (other.transform.name == "pickerWithCottonTray" && this.transform.name == "bottle")
		{
			Debug.Log ("colliding");
			OperationPreparation_Objects.EnablePickerAnimation();
		}
		else if (other.transform.name == "Injection" && this.transform.name == "pointer") 
		{
			Debug.Log ("colliding");
			OperationPreparation_Objects.EnableInjectionAnimation ();
		}
	}
	/// <summary>
	/// Waits three seconds of scaled time before showing the next button.
	/// </summary>
	IEnumerator ShowNextButton()
	{
		
		yield return new WaitForSeconds(3);
		
		OperationPreparation_Objects.EnableNextButton ();
		
	}

	public void disablePicker()
	{
		OperationPreparation_Objects.EnablebandageAndInj ();
	}

	public void CallDragInjection()
	{
		OperationPreparation_Objects.EnableInjDrag ();
	}

	public void CallEnableBandageAni()
	{
		OperationPreparation_Objects.EnablebandageAnimation ();
	}

	public void CallinjBtnEnable()
	{
		OperationPreparation_Objects.injBtnEnable ();
	}
}
