/*
 * Entry point for the three surgeries. It logs analytics, shows an interstitial ad, and unlocks
 * surgeries based on the saved SurgeryCount. Each button sets exactly one of GameManager's surgery
 * flags to true, and CharacterSelection reads these flags to pick the story scene. Escape returns
 * to the main menu.
 */
using UnityEngine;

public class SurgerySelection : MonoBehaviour {

	public GameObject Locks;

	public GameObject Buttons;

	public GameObject Loading;

	void Start () 
	{	
        Firebase.Analytics.FirebaseAnalytics.LogEvent("SurgerySelection");
        AdsCalling.Instance.ShowInterstitial();

		// A missing key reads as 0 and leaves the locks and buttons as the scene set them up. A
		// count of 1 unlocks the second surgery, and 2 unlocks the second and third. Values above
		// 2 match neither branch.
		if(PlayerPrefs.GetInt("SurgeryCount") == 1)
		{
			Locks.transform.GetChild(0).gameObject.SetActive(false);
			Buttons.transform.GetChild(1).GetComponent<tk2dButton>().enabled = true;
		}
		else if(PlayerPrefs.GetInt("SurgeryCount") == 2)
		{
			Locks.transform.GetChild(0).gameObject.SetActive(false);
			Locks.transform.GetChild(1).gameObject.SetActive(false);
			Buttons.transform.GetChild(1).GetComponent<tk2dButton>().enabled = true;
			Buttons.transform.GetChild(2).GetComponent<tk2dButton>().enabled = true;
		}


	
	}

	public void onKidneyButton()
	{
        Firebase.Analytics.FirebaseAnalytics.LogEvent("KidneySurgery");
        // All three flags are written, so a choice from an earlier visit cannot win
        // CharacterSelection's brain-then-tonsils check.
        GameManager.Instance.isKidney = true;
		GameManager.Instance.isTonsils = false;
		GameManager.Instance.isBrain = false;
		Application.LoadLevel("CharacterSelection");
	}

	public void onTonsilsButton()
	{
        Firebase.Analytics.FirebaseAnalytics.LogEvent("TonsilsSurgery");
        GameManager.Instance.isKidney = false;
		GameManager.Instance.isTonsils = true;
		GameManager.Instance.isBrain = false;
		Application.LoadLevel("CharacterSelection");
	}

	public void onBrainButton()
	{
        Firebase.Analytics.FirebaseAnalytics.LogEvent("BrainSurgery");
        GameManager.Instance.isKidney = false;
		GameManager.Instance.isTonsils = false;
		GameManager.Instance.isBrain = true;
		Application.LoadLevel("CharacterSelection");
	}
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}
	}
}
