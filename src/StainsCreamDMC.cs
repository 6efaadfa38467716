/*
 * Drives a draggable cream tool for StuntScene. At start it slides to XPos_moveOnActive. Pressing
 * it plays a sound, messages targetObject and records the start position and grab offset. Dragging
 * follows the pointer and tests collidingObject's bounds against each live collisionObjects entry.
 * A hit parks the tool beside that entry, hides the entry, shows Drop and the matching stain's
 * child, and locks input until CallTargetFunction returns the tool 2.2 s later. After four hits
 * MoveLazerOut sends the tool off screen and shows the next tool.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class StainsCreamDMC : MonoBehaviour {

	public StuntScene StuntScene_Objects;

	Vector3  screenPoint;
	Vector3 offset;

	Quaternion startRotation;

	public GameObject collidingObject;
	public GameObject targetObject;
	public string targetFunction;
	public string targetFunctionOnClick;
	public AudioClip Pressing;

	public float XPos_moveOnActive;
	public float rotationDegree_OnClick;
	public float delayTime;
	public float time;
	/// <summary>
	/// Input lock: all three mouse handlers return early while true, both during a 2.2 s
	/// application and after the tool starts leaving.
	/// </summary>
	public bool isDragging = false;
	public bool rotateFlag;
	public bool sizeFlag;
	public bool changeToolFlag;

	Vector3 startPosition; 
	int BumpsCount;
	/// <summary>
	/// Index of the last entry hit, read later by CallTargetFunction to pick the stain.
	/// </summary>
	int woundNumber;
	public GameObject[] collisionObjects;
	public GameObject[] Stains;
	void Start () {
		if(gameObject.GetComponent<AudioSource>()==null)
		{
			gameObject.AddComponent<AudioSource>();
		}
		gameObject.GetComponent<AudioSource>().playOnAwake = false;
		gameObject.GetComponent<AudioSource>().clip  = Pressing;
		startRotation = gameObject.transform.localRotation;
		iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1, "easeType", iTween.EaseType.linear));

	}

	void OnMouseDown (){
		if(isDragging){
			return;
		}
		gameObject.GetComponent<AudioSource>().Play();
		startPosition = gameObject.transform.position;
		targetObject.SendMessage (targetFunctionOnClick);
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// Offset between the object and the pointer's world point, so dragging keeps the grab
		// point instead of snapping the centre to the pointer.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));

		// The scale tween is paused while held and resumed on release.
		iTween.Pause (gameObject, "ScaleTo");
		if (changeToolFlag) {
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			gameObject.transform.GetChild (0).gameObject.SetActive (true);
		} else {
			gameObject.transform.localScale = new Vector3 (1.2f, 1.2f);
		}

		if(rotateFlag){
			iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localEulerAngles.x, "y", gameObject.transform.localEulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));
		}

	}

	void OnMouseUp (){
		if(isDragging){
			return;
		}
		iTween.Resume(gameObject, "ScaleTo");

		// Release always returns the tool to where it was pressed.
		gameObject.transform.position = startPosition; 
		gameObject.transform.localScale = new Vector3 (1, 1);
		gameObject.transform.rotation = startRotation;

	}
	void OnMouseDrag (){
		if(isDragging){
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		for(int i=0;i<=collisionObjects.Length-1;i++){
			// Only active entries with an enabled BoxCollider are tested; a hit disables and hides
			// the entry, so each one counts once.
			if (collidingObject != null && collisionObjects[i].activeSelf && collisionObjects[i].GetComponent<BoxCollider>() != null && collisionObjects[i].GetComponent<BoxCollider>().enabled == true) {
				if (collidingObject.GetComponent<BoxCollider>().bounds.Intersects (collisionObjects[i].GetComponent<BoxCollider>().bounds)) {
					Debug.Log ("colliding"+i);
					woundNumber = i;
					isDragging = true;
					// Sets localPosition from the target's world coordinates plus 1.12 in x and
					// 1.6 in y.
					gameObject.transform.localPosition = new Vector3 (collisionObjects[i].transform.position.x+1.12f, collisionObjects[i].transform.position.y+1.6f, collisionObjects[i].transform.position.z);
					gameObject.transform.localRotation = Quaternion.Euler (0,0,0);
					collisionObjects [i].GetComponent<BoxCollider> ().enabled = false;
					collisionObjects [i].SetActive (false);
					StuntScene_Objects.Drop.SetActive (true);
					BumpsCount++;
					Stains[i].transform.GetChild (0).gameObject.SetActive (true);
					Invoke ("CallTargetFunction", 2.2f);
					// Example with four entries: hits one to three only schedule the reset. The
					// fourth also starts MoveLazerOut, whose 3 s wait outlasts the 2.2 s reset,
					// and then it relocks input.
					if(BumpsCount >= 4){
						StartCoroutine (MoveLazerOut ());
					}
				}
			}
		}
	}
	public void CallTargetFunction(){
		isDragging = false;
		StuntScene_Objects.Drop.SetActive (false);
		gameObject.transform.position = startPosition;
		// Starts the pulse on the stain that was just treated.
		Stains [woundNumber].GetComponent<ScaleUpDown> ().enabled = true;
	}

	IEnumerator MoveLazerOut(){
		yield return new WaitForSeconds (3f);
		isDragging = true;
		gameObject.GetComponent<moveTo> ().MoveOutOfScreen = true;
		gameObject.GetComponent<moveTo> ().enabled = true;
		yield return new WaitForSeconds (1.1f);
		// The 1.1 s wait lets moveTo carry the tool away before the next one appears.
		StuntScene_Objects.callShowNextTool ();

	}

}
