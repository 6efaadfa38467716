/*
 * Main menu. On load it shows a more-fun panel, logs analytics, finds the "Music" object, and
 * shows the sound button that matches its mute state. The buttons toggle that mute, open external
 * pages, quit, or hide the panel and go to surgery selection. Escape toggles the exit screen.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public GameObject ExitScreen;

	public GameObject SoundOffButton;

	private GameObject BgSound;

	public GameObject MusicButton;

	void Start () 
	{
        DMAD.Instance.ShowCustomMoreFun();
        Firebase.Analytics.FirebaseAnalytics.LogEvent("MainMenu");
        // Requires an object named exactly "Music" in the loaded scenes. The mute check on the
        // next line and both sound toggles read its AudioSource.
        BgSound = GameObject.Find ("Music");

		if(BgSound.GetComponent<AudioSource>().mute == true)
		{
			SoundOffButton.SetActive (true); 
			MusicButton.SetActive (false);
		}
		else
		{
			SoundOffButton.SetActive (false); 
			MusicButton.SetActive (true);
		}

	}

	public void ShowRateUs()
	{
		Application.OpenURL(DMAD.Instance.ShowRateUs());
	}
	public void ShowMoreFun()
	{
		Application.OpenURL(DMAD.Instance.ShowMoreFun());
	}
	public void onPlayClick()
	{   
        DMAD.Instance.HideCustomMoreFun();
        Application.LoadLevel("SurgerySelection");
	}

	public void onExitClick()
	{
		Application.Quit();
	}

	public void Soundoff()
	{
		SoundOffButton.SetActive (true); 
        BgSound.GetComponent<AudioSource>().mute = true;
		MusicButton.SetActive (false);
	}

	public void SoundOn()
	{
		SoundOffButton.SetActive (false);
		MusicButton.SetActive (true);
        BgSound.GetComponent<AudioSource>().mute = false;
	}
	void Update ()
	{

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(ExitScreen.activeSelf == true)
			{
				ExitScreen.SetActive(false);
			}
			else
			{
				ExitScreen.SetActive(true);
			}
		}
	
	}
}
