/*
 * Activates the Characters child at the index chosen in CharacterSelection. Next goes to CheckUp,
 * and Back returns to CharacterSelection.
 */
using UnityEngine;

public class TonsilsStory : MonoBehaviour {

	public GameObject Characters;

	void Start () {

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
