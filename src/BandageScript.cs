using UnityEngine;

public class BandageScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Stretches x scale to 1 over 2.5 s; y and z stay unchanged.
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "time", 2.5f, "easetype",iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
