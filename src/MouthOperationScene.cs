using UnityEngine;
using Firebase.Analytics;



public class MouthOperationScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	    // Logs one visit event each time this scene starts.
	    FirebaseAnalytics.LogEvent ("MouthCleaningScene");
	}

	public void onNextClick()
	{
		Application.LoadLevel("LastScene");
	}

	public void onBackClick()
	{
		Application.LoadLevel ("CheckUp");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
