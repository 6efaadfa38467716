using UnityEngine;

/// <summary>
/// Moves in a straight line at a per-frame step, bounces off the xMin/xMax/yMin/yMax markers and
/// picks a new random heading every second; shrinks on each hit by a "Fire" object.
/// </summary>
public class Germ : MonoBehaviour {
	
	private float xMax;
	private float yMax;
	private float xMin;
	private float yMin;
	private float x;
	private float y;
	private float tiempo;
	private float angulo;
	private MiniGame objScript;

	public float velocidadMax = 0.05f;


	// Use this for initialization
	void Start () {

		//find the my MiniGame script
		objScript = FindObjectOfType(typeof(MiniGame)) as MiniGame;
		// If any marker is missing the bounds stay 0, so every germ keeps bouncing around the
		// local origin.
		if(GameObject.Find ("xMax") != null && GameObject.Find ("yMax") != null && GameObject.Find ("xMin") != null && GameObject.Find ("yMin") != null)
		{
			xMax = GameObject.Find ("xMax").transform.localPosition.x;
			yMax = GameObject.Find ("yMax").transform.localPosition.y;
			xMin = GameObject.Find ("xMin").transform.localPosition.x;
			yMin = GameObject.Find ("yMin").transform.localPosition.y;
		}

		// Step is per frame, not per second, so speed depends on frame rate.
		x = Random.Range (-velocidadMax,velocidadMax);
		y = Random.Range (-velocidadMax,velocidadMax);

		// angulo is stored but not applied to the transform in this class.
		angulo = Mathf.Atan2 (x, y) * Mathf.Rad2Deg + 90;

	}

	void OnTriggerEnter(Collider other) {

		//GameObject: Fire,  
		if (other.gameObject.tag == "Fire" ){

			//instantiate the glass effect
			GameObject glassEffect = Instantiate(objScript.glassEffect, gameObject.transform.localPosition, Quaternion.identity) as GameObject;
			// The effect is destroyed 0.7 seconds after spawning regardless of hits.
			Destroy(glassEffect, 0.7f);

			//destory the fire
			Destroy(other.gameObject);

			//scale the germ down
			gameObject.transform.GetChild(0).gameObject.transform.localScale = new Vector3(gameObject.transform.GetChild(0).gameObject.transform.localScale.x-0.1f,gameObject.transform.GetChild(0).gameObject.transform.localScale.y,gameObject.transform.GetChild(0).gameObject.transform.localScale.z);
			gameObject.GetComponent<AudioSource>().Play();

		}

		//check if the germ is completley gone
		if (gameObject.transform.GetChild(0).gameObject.transform.localScale.x <= 0.1) {

			//stop the collide functionality of the germ
			gameObject.GetComponent<BoxCollider>().enabled = false;

			//hide the germ and show the bubbles
			gameObject.GetComponent<Renderer>().enabled = false;
			// Child 0 is the shrinking body and child 2 the bubbles; the hierarchy order of the
			// germ prefab must match.
			gameObject.transform.GetChild(2).gameObject.GetComponent<Renderer>().enabled=true;

			//remove the germ from the list from the other script
			objScript.currentGerms.Remove(gameObject);

			//remove the germ from the hierarchy
			Destroy(gameObject, 1.0f);

			//disable the script
			gameObject.GetComponent<Germ>().enabled = false;

			//check if any germs if left, otherwise game comeplete
			if(objScript.currentGerms.Count == 0)
			{
				// Only the germ that empties the list ends the game, so the list must hold every
				// spawned germ.
				objScript.gameComplete(1);
			}

		}

	}

	// Update is called once per frame
	void Update () {
		
		// Time since the last heading change; each bounce resets it so a fresh bounce is not
		// overridden within the same second.
		tiempo = tiempo+Time.deltaTime;
		
		// Each bounce only forces the sign of the one axis that left the area; the other axis
		// keeps its value.
		if (transform.localPosition.x > xMax) {
			x = Random.Range (-velocidadMax,0f);
			angulo = Mathf.Atan2 (x, y) * Mathf.Rad2Deg + 90;
			tiempo = 0.0f;
		}
		
		if (transform.localPosition.x < xMin) {
			x = Random.Range (0f,velocidadMax);
			angulo = Mathf.Atan2 (x, y) * Mathf.Rad2Deg + 90;
			tiempo = 0.0f;
		}
		
		if (transform.localPosition.y > yMax) {
			y = Random.Range (-velocidadMax,0f);
			angulo = Mathf.Atan2 (x, y) * Mathf.Rad2Deg + 90;
			tiempo = 0.0f;
		}
		
		if (transform.localPosition.y < yMin) {
			y = Random.Range (0f,velocidadMax);
			angulo = Mathf.Atan2 (x, y) * Mathf.Rad2Deg + 90;
			tiempo = 0.0f;
		}
		
		
		// After one second without a bounce both axes are rerolled, e.g. with velocidadMax 0.05
		// each step is in [-0.05, 0.05].
		if (tiempo > 1) {
			x = Random.Range (-velocidadMax,velocidadMax);
			y = Random.Range (-velocidadMax,velocidadMax);
			angulo = Mathf.Atan2 (x, y) * Mathf.Rad2Deg + 90;
			tiempo = 0.0f;
		}
		
		
		transform.localPosition =  new Vector3 (transform.localPosition.x + x, transform.localPosition.y + y, transform.localPosition.z);
	}
}
