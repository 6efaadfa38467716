/*
 * Shows a loading overlay whose first child scales to x = 1 over 3 seconds. The tween's completion
 * callback then hides the overlay.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public bool isInter = false;
	// Use this for initialization
	void Start () 
	{ 


		iTween.ScaleTo(this.gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", 1, "time", 3f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "SetLoadingFalse"));
	}

	public void CallAds()
	{
		Debug.Log("Ads");
	}

	public void SetLoadingFalse()
	{
		this.gameObject.SetActive (false);
	}
}
