/*
 * Once started, this object glides at constant speed to y 16.8 over 1.5 seconds.
 */
using UnityEngine;

public class BaloonParticle : MonoBehaviour {

	void Start(){
		iTween.MoveTo(gameObject, iTween.Hash("y", 16.8f, "time", 1.5f, "easetype",iTween.EaseType.linear));
	}

	void Update () {
	}
}
