/*
 * Records the player's character choice and routes to the story for the chosen surgery. The chosen
 * character slides to the center, the other two slide off to the left, and the Next button slides
 * in. The index comes from the clicked object's name, so the button names must match the child
 * order under Characters. The story scene is picked from the surgery flags that SurgerySelection
 * set on GameManager.
 */
using UnityEngine;

public class CharacterSelection : MonoBehaviour {

	public GameObject Characters;

	public GameObject NextButton;

	// Use this for initialization
	void Start () {
	
	}

	public void onButtonClick(GameObject Charac)
	{
        Firebase.Analytics.FirebaseAnalytics.LogEvent("CharacterSelection");
        // The clicked object's name must parse as an integer, such as "1", which selects child 1.
        // A non-numeric name throws FormatException after the analytics event is logged but before
        // characterID is stored.
        int i = int.Parse(Charac.name);

		GameManager.Instance.characterID = i;

		if(i==0)
		{
			iTween.MoveTo(Characters.transform.GetChild(0).gameObject,iTween.Hash("x",-0.74f,"time",0.5f,"easetype",iTween.EaseType.linear));

			iTween.MoveTo(Characters.transform.GetChild(1).gameObject,iTween.Hash("x",-6f,"time",0.5f,"easetype",iTween.EaseType.linear));

			iTween.MoveTo(Characters.transform.GetChild(2).gameObject,iTween.Hash("x",-6f,"time",0.5f,"easetype",iTween.EaseType.linear));

		}
		else if(i==1)
		{
			iTween.MoveTo(Characters.transform.GetChild(1).gameObject,iTween.Hash("x",-0.74f,"time",0.5f,"easetype",iTween.EaseType.linear));
			
			iTween.MoveTo(Characters.transform.GetChild(0).gameObject,iTween.Hash("x",-6f,"time",0.5f,"easetype",iTween.EaseType.linear));
			
			iTween.MoveTo(Characters.transform.GetChild(2).gameObject,iTween.Hash("x",-6f,"time",0.5f,"easetype",iTween.EaseType.linear));

		}
		else
		{
			// Any index other than 0 or 1 lands here and is treated as child 2, so an index of 3
			// would also center child 2.
			iTween.MoveTo(Characters.transform.GetChild(2).gameObject,iTween.Hash("x",-0.74f,"time",0.5f,"easetype",iTween.EaseType.linear));
			
			iTween.MoveTo(Characters.transform.GetChild(0).gameObject,iTween.Hash("x",-6f,"time",0.5f,"easetype",iTween.EaseType.linear));
			
			iTween.MoveTo(Characters.transform.GetChild(1).gameObject,iTween.Hash("x",-6f,"time",0.5f,"easetype",iTween.EaseType.linear));

		}

		iTween.MoveTo(NextButton,iTween.Hash("x",2.33f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}

	public void onNextClick()
	{
		// The flags are checked in the order brain, then tonsils. If neither is set, the kidney
		// story loads as the fallback.
		if(GameManager.Instance.isBrain == true)
		{
			Application.LoadLevel("BrainStory");
		}
		else if(GameManager.Instance.isTonsils == true)
		{
			Application.LoadLevel("TonsilsStory");

		}
		else
		{
			Application.LoadLevel("KidneyStory");
		}

	}

	public void onBackClick()
	{
		Application.LoadLevel("SurgerySelection");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
