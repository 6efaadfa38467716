using UnityEngine;

public class MouthScript : MonoBehaviour {

	// Use this for initialization

	void Start () {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("MouthStitch");

    }

	public void onBackClick()
	{
		Application.LoadLevel("TonsilsRemoveScene");
	}

	public void onNextClick()
	{
		// Only raises SurgeryCount, so finishing this step never locks surgeries that were
		// unlocked before.
		if(PlayerPrefs.GetInt("SurgeryCount") < 2)
		{
			PlayerPrefs.SetInt("SurgeryCount", 2);
		}
		Application.LoadLevel("LastScene");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
