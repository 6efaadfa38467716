/*
 * Runs the bandage step. On load it logs an analytics event and shows the character picked
 * earlier. The bandage button hides itself and starts the character and bandage animations.
 * badageApplied then shows the next button and end particles.
 */
using UnityEngine;
using Firebase.Analytics;

public class BandageScene : MonoBehaviour {
	public GameObject BandageBtn;
	public GameObject character;
	public GameObject applyBandage;
	public GameObject nextButton;
	public GameObject sceneEndParticles;
	// Use this for initialization
	void Start () {
		FirebaseAnalytics.LogEvent ("BrainBandageScene");
		// characterID must be a valid child index of character, or GetChild throws.
		character.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);
	}


	// Update is called once per frame
	void Update () {


	}
	public void BandagePressed()
	{
		BandageBtn.SetActive (false);
		character.GetComponent<Animator> ().enabled = true;
		applyBandage.GetComponent<Animator> ().enabled = true;
		
	}
	public void badageApplied()
	{
		nextButton.SetActive (true);
		sceneEndParticles.SetActive (true);
	}
	public void changeScene()
	{
		Application.LoadLevel ("LastScene");
	}
	public void onBackClick()
	{
		Application.LoadLevel ("operationScene");
	}
}
