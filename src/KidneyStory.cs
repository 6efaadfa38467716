using UnityEngine;

public class KidneyStory : MonoBehaviour {

	public GameObject Characters;
	// Use this for initialization
	void Start () {
		// Shows the chosen patient; characterID must be a valid child index.
		Characters.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);

	}

	public void onNextClick()
	{
		Application.LoadLevel("CheckUp");
	}

	public void onBackClick()
	{
		Application.LoadLevel("CharacterSelection");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
