using UnityEngine;

/// <summary>
/// Moves the shot to y 6.25 over `time` seconds, then destroys it.
/// </summary>
public class moveForward : MonoBehaviour {
	public float time;
	// Use this for initialization
	void Start () {

		//animation plays when the fire is inxtantiated
		iTween.MoveTo(gameObject, iTween.Hash("y", 6.25f, "time",time, "easeType", iTween.EaseType.linear, "oncomplete", "destoryFire", "oncompletetarget",gameObject));

	}

	//destory the fire
	public void destoryFire()
	{
		Destroy (gameObject);
	}
}
