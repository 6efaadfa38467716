/*
 * Final screen after a surgery. On load it logs an analytics event, requests cross-promotion, and
 * shows the chosen character. Its buttons open the popup, return to surgery selection, or open
 * external pages. Escape only closes the popup if it is open.
 */
using UnityEngine;

public class LastScene : MonoBehaviour {

	public GameObject Characters;

	public GameObject Loading;

	public GameObject PopUp;

	void Start ()
	{
        Firebase.Analytics.FirebaseAnalytics.LogEvent("HappyFaceScene");
        AdsCalling.Instance.ShowCrossPromotion();

		Characters.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);

	}

	public void showPopUp()
	{
		PopUp.SetActive (true);
	}

	public void onNextSurgery()
	{	
				Application.LoadLevel("SurgerySelection");
	}

	public void ShowMoreFun()
	{
		Application.OpenURL(DMAD.Instance.ShowMoreFun());
	}
	public void ShowRateUs()
	{
		Application.OpenURL(DMAD.Instance.ShowRateUs());
	}
	public void Share()
	{
		Application.OpenURL("https://www.facebook.com/samplestudio");
	}
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(PopUp.activeSelf == true)
			{
				PopUp.SetActive(false);
			}
		}

	}
}
