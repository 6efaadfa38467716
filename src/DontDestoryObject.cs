using UnityEngine;

/// <summary>
/// Keeps the first instance across scene loads and destroys any later duplicate's whole GameObject.
/// </summary>
public class DontDestoryObject : MonoBehaviour {
	
	static DontDestoryObject _instance;
	void Awake() {
		if (_instance == null) {
			_instance = this;
			// Keeps the GameObject that holds this component.
			DontDestroyOnLoad(this);
		} else {
			if (this != _instance)
				Destroy(gameObject);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
