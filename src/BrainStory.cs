using UnityEngine;

public class BrainStory : MonoBehaviour {

	public GameObject Characters;

	// Use this for initialization
	void Start () {

		// characterID picks the child, so the Characters children must follow the selection order.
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
