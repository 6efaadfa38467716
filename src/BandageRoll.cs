using UnityEngine;

public class BandageRoll : MonoBehaviour  {

	// Use this for initialization
	void Start () {
		// Target is relative to the start position: 650 right and 150 down over 2.5 s.
		iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.position.x+650, "y", gameObject.transform.position.y-150, "time", 2.5f, "easetype",iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
