/*
 * Shows the stage-selection screen, setting each stage's lock from the saved progress in
 * GameManager.Instance.SaveplayerPrefs. Each stage button records StageSelected before loading its
 * first scene.
 */
using UnityEngine;


public class StageSelection : MonoBehaviour {


	public GameObject lodingImage ; 
	public GameObject LockStage_One;
	public GameObject LockStage_Two;
	public GameObject LockStage_Three;


	void Start () {

		// 0: stage one pulses and the lock renderers of two and three show. 1: stage two's child
		// collider is enabled and it pulses, and three's lock shows. 2: stage three pulses and its
		// collider is enabled. Any other value enables both child colliders with no pulse.
		if (GameManager.Instance.SaveplayerPrefs == 0) {

			LockStage_One.GetComponent<ScaleUpDown> ().enabled = true;
			LockStage_Two.transform.GetChild(0).gameObject.GetComponent<MeshRenderer> ().enabled = true;
			LockStage_Three.transform.GetChild(0).gameObject.GetComponent<MeshRenderer> ().enabled = true;

		} 
		else if (GameManager.Instance.SaveplayerPrefs == 1) {

			LockStage_Two.transform.GetChild(0).gameObject.GetComponent<BoxCollider> ().enabled = true;
			LockStage_Three.transform.GetChild(0).gameObject.GetComponent<MeshRenderer> ().enabled = true;
			LockStage_Two.GetComponent<ScaleUpDown> ().enabled = true;

		} 
		else if (GameManager.Instance.SaveplayerPrefs == 2) {

			LockStage_Three.GetComponent<ScaleUpDown> ().enabled = true;
			LockStage_Three.transform.GetChild(0).gameObject.GetComponent<BoxCollider> ().enabled = true;
		} 
		else	{
			
			LockStage_Two.transform.GetChild(0).gameObject.GetComponent<BoxCollider> ().enabled = true;
			LockStage_Three.transform.GetChild(0).gameObject.GetComponent<BoxCollider> ().enabled = true;
		}

	}

	public void checkUp (){
		GameManager.Instance.StageSelected = 1;
		Application.LoadLevel ("CheckUpBone");
	}
	public void Cleaning (){
		GameManager.Instance.StageSelected = 2;
		// Stages two and three both load the same scene; only StageSelected differs.
		Application.LoadLevel ("RibsCuttingScene");
	}
	public void replace (){
		GameManager.Instance.StageSelected = 3;
		Application.LoadLevel ("RibsCuttingScene");
	}
	public void changeScene (){
		// Loads the scene whose build index is one below the current one.
		Application.LoadLevel (Application.loadedLevel-1); 
	}
}
