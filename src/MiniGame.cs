using UnityEngine;
using System.Collections.Generic;
using Firebase.Analytics;

/// <summary>
/// Germ-shooting mini game: spawns germs, fires shots, and ends on timeout (replay) or when all
/// germs are gone (next button).
/// </summary>
public class MiniGame : MonoBehaviour {

	public GameObject fireArea;
	public GameObject fire;
	public GameObject Gun;
	public GameObject glassEffect;
	public GameObject replayButton;

	public GameObject[] Germs;
	/// <summary>
	/// With 0 no germs spawn and the all-cleared check in Germ never runs.
	/// </summary>
	public int maxGerms = 0;

	public GameObject TimerClock;
	public GameObject NextButton;
	
	public List<GameObject> currentGerms = new List<GameObject>();
	
	RaycastHit hitInfo;
	Ray ray;

	public AudioClip[] dirtSounds;
	public AudioSource dirtSource;

	// Use this for initialization
	void Start () {

		FirebaseAnalytics.LogEvent ("Minigame");
		// AdsCalling.Instance must exist before this scene starts.
		AdsCalling.Instance.ShowInterstitial ();

		//resume the gameplay
		Time.timeScale = 1;

		//hide the replay button
		replayButton.SetActive (false);

		//call genrate germs
		generateGerms ();
		//call playsound
		playSounds ();
			
	}

	//call dirt sounds
	void playSounds ()
	{
		dirtSource.PlayOneShot (dirtSounds[Random.Range(0, dirtSounds.Length)]);
		// Reschedules itself every second for the life of the scene; dirtSounds must not be empty.
		Invoke ("playSounds", 1.0f);
	}

	//genrate germs in specified area
	void generateGerms()
	{
		for (int i = 0; i < maxGerms; i++) {


			// Spawn area uses the same markers Germ bounces against; all four must exist or Find
			// returns null.
			float xPos = Random.Range (GameObject.Find("xMin").transform.localPosition.x, GameObject.Find("xMax").transform.localPosition.x);

			float yPos = Random.Range (GameObject.Find ("yMin").transform.localPosition.y, GameObject.Find ("yMax").transform.localPosition.y);
			
			int randomGerm = Random.Range(0,Germs.Length);
		
			GameObject germ = (GameObject)Instantiate(Germs[randomGerm], new Vector3(xPos,yPos,0), Quaternion.identity);
		
			// Germ removes itself from this list when destroyed and ends the game when it is
			// empty.
			currentGerms.Add(germ);
		}
	}


	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hitInfo)) {
				GameObject hitObject = hitInfo.transform.gameObject;
				// Only taps on the object named "BG" fire; taps that hit a germ or the gun first
				// do not.
				if (hitObject.name == "BG") {

					//call firepressed and pass the current Gun position
					firePressed (Gun.transform.position);
				}
			}
		}
	
	}

	//called when we tap on the BG
	public void firePressed(Vector3 pos)
	{
		//instantiate the fire and pass the current position of the Gun
		Instantiate(fire, pos, Quaternion.identity);

		//show the gun shooting effect
		Gun.transform.GetChild(0).gameObject.GetComponent<Renderer>().enabled = true;
		//show the gun shooting effect
		fireArea.transform.GetChild(0).gameObject.GetComponent<Renderer>().enabled = true;

		//hide the effect after 0.3 seconds
		Invoke ("hideGunEffect",0.3f);

	}

	/// <summary>
	/// Invoked 0.3 s after each shot; rapid shots each schedule their own hide.
	/// </summary>
	public void hideGunEffect()
	{
		Gun.transform.GetChild(0).gameObject.GetComponent<Renderer>().enabled = false;
		fireArea.transform.GetChild(0).gameObject.GetComponent<Renderer>().enabled = false;
	}


	//gamegame called from inside or outside the script
	//0 for run out of time
	//1 for killing all germs
	public void gameComplete(int level)
	{

		if (level == 0) { 					// the run out of time, have to rerun the game

			// Delayed 0.2 s so the last frame, including the replay button, renders before time
			// freezes.
			Invoke ("timeScale", 0.2f);			//stop the gamePlay
			replayButton.gameObject.SetActive (true);		//show the replay button

		} else { 							//all germs cleared, game completed, proceed to next scene

			TimerClock.SetActive(false);	//hide the timer
			
			//move the button fromright to centre
			iTween.MoveTo(NextButton, iTween.Hash("x", 2.33f, "time", 0.5f, "easetype", iTween.EaseType.linear));		
		}	
	}

	//called when the "NEXT" button is pressed
	public void changeScene()
	{
		// Uses the scene name, so renaming the scene breaks this.
		Application.LoadLevel ("MouthStitch");
	}

	void timeScale()
	{
		Time.timeScale = 0;
	}

	void onReplay()
	{
		//reload the current level
		Application.LoadLevel (Application.loadedLevel);
	}
}
