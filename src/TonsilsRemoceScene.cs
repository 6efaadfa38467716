/*
 * Logs an analytics event on load. Back loads the Operation scene, and Next loads
 * TonsilsRemoveScene.
 */
using UnityEngine;

public class TonsilsRemoceScene : MonoBehaviour {

	void Start () {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("TonsilsRemoveScene");
    }
	public void onBackClick()
	{
		Application.LoadLevel("Operation");
	}

	public void onNextClick()
	{
		Application.LoadLevel("TonsilsRemoveScene");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
