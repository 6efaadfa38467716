/*
 * Relays stethoscope hits to OperationPreparation: first the left pointer touching stethoLeft,
 * then the right pointer touching stethoRight. Each hit disables this collider so it fires once.
 * The right hit also runs a timed sequence on the scene's shared objects.
 */
using UnityEngine;
using System.Collections;

public class stethoColider : MonoBehaviour {

	public OperationPreparation OperationPreparation_Objects;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.name == "stethoPointerLeft" && this.transform.name =="stethoLeft") 
		{
			this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			OperationPreparation_Objects.LeftStethoCollided ();
		}

		else if (other.transform.name == "stethoPointerRight" && this.transform.name =="stethoRight") 
		{
			this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			OperationPreparation_Objects.RightStethoCollided ();
			StartCoroutine (showECGmachine ());
		}
		}


	/// <summary>
	/// Shows the ECG machine after 1.5 s and the current 0.5 s later. After 3.5 s it hides the
	/// current and shows the brain pointer. After 2 s more it hides the machine and both wires and
	/// arms the picker step, about 7.5 s in all.
	/// </summary>
	IEnumerator showECGmachine()
	{		
		yield return new WaitForSeconds(1.5f);
		
		OperationPreparation_Objects.ecgMachine.SetActive (true);
		
		yield return new WaitForSeconds(0.5f);
		
		OperationPreparation_Objects.ecgCurrent.SetActive (true);
		
		OperationPreparation_Objects.ecgCurrent.GetComponent<AudioSource>().Play();
		
		yield return new WaitForSeconds(3.5f);
		
		OperationPreparation_Objects.ecgCurrent.SetActive (false);
		
		OperationPreparation_Objects.BrainPointer.SetActive (true);
		
		yield return new WaitForSeconds(2);

		OperationPreparation_Objects.ecgMachine.SetActive (false);
		
		OperationPreparation_Objects.stethoWireLeft.SetActive (false);
		OperationPreparation_Objects.stethoWireRight.SetActive (false);
		
		OperationPreparation_Objects.injBtnEnable ();
		
	}
}
