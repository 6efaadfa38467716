/*
 * Counts down in whole seconds, using a hundred-unit sub-second counter, and shows the time as
 * mm:ss. Once minutes drops below zero, it stops and tells MiniGame the time ran out.
 */
using UnityEngine;
using UnityEngine.UI;
public class Timer : MonoBehaviour {
	public tk2dTextMesh timer;
	public UnityEngine.UI.Text CtimerText;
	public float seconds;
	public float minutes = 5f;
	float miliseconds;
	private bool stop=false;

	// Update is called once per frame
	void Update () {
		if(stop == true){
			return;
		}
		// miliseconds starts at 0, so with minutes 5 and seconds 0 the first frame already shows
		// 04:59.
		if(miliseconds <= 0) {
			if(seconds <= 0) {
				minutes--;
				seconds = 59;
			} else if(seconds >= 0){
				seconds--;
			}
			miliseconds = 100;
		}
		
		miliseconds -= Time.deltaTime*100;

		if (minutes < 0) {
			stop = true;
			minutes = 0;
			seconds = 0;
			timeComplete();

		}


		timer.text = string.Format("{0:00}:{1:00}",minutes,seconds);
	}

	void timeComplete()
	{
		MiniGame objScript = FindObjectOfType(typeof(MiniGame)) as MiniGame;

		//call the gamecomplete from the minigame script
		objScript.gameComplete(0);
	}
}
