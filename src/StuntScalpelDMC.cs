/*
 * Drives the scalpel for StuntScene. It slides in at start, and pressing it plays a sound,
 * messages targetObject and records the start position and offset. Dragging moves it with the
 * pointer and cuts any live collisionObjects entry its collidingObject overlaps: the cut plays the
 * sound of gpTools[1], and the mark is revealed and its collider disabled. The scalpel keeps
 * following the pointer after a cut, so several marks can be cut in one drag. After four cuts
 * MoveScalpelOut removes it, swaps the wound pointers for cutComplete and shows the next tool.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class StuntScalpelDMC : MonoBehaviour {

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
	public bool isDragging = false;
	public bool rotateFlag;
	public bool sizeFlag;
	public bool changeToolFlag;

	Vector3 startPosition; 
	/// <summary>
	/// Counts revealed marks across all drags; it is never reset, and reaching 4 starts the exit.
	/// </summary>
	int scalpelCuts = 0;
	public GameObject[] collisionObjects;
	void Start () {
		if(gameObject.GetComponent<AudioSource>()==null)
		{
			gameObject.AddComponent<AudioSource>();
		}
		gameObject.GetComponent<AudioSource>().playOnAwake = false;
		gameObject.GetComponent<AudioSource>().clip  = Pressing;
		startRotation = gameObject.transform.localRotation;
		// Slides in to XPos_moveOnActive over 1 s, keeping the current height.
		iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1, "easeType", iTween.EaseType.linear));

	}

	void OnMouseDown (){
		gameObject.GetComponent<AudioSource>().Play();
		startPosition = gameObject.transform.position;
		targetObject.SendMessage (targetFunctionOnClick);
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// Keeps the grab point under the pointer during dragging.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));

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
			if (collidingObject != null && collisionObjects[i].activeSelf && collisionObjects[i].GetComponent<BoxCollider>() != null && collisionObjects[i].GetComponent<BoxCollider>().enabled == true) {
				if (collidingObject.GetComponent<BoxCollider>().bounds.Intersects (collisionObjects[i].GetComponent<BoxCollider>().bounds)) {
					StuntScene_Objects.gpTools [1].GetComponent<AudioSource> ().Play ();
					collisionObjects [i].GetComponent<BoxCollider> ().enabled = false;
					// Showing the renderer reveals the cut line; disabling the collider means the
					// same mark counts once.
					collisionObjects [i].GetComponent<MeshRenderer> ().enabled = true;
					scalpelCuts++;
					if (scalpelCuts >= 4) {
						StartCoroutine (MoveScalpelOut ());
					}
					// A delayTime of 0 means no callback; otherwise each cut makes
					// CallTargetFunction reset the scale and send targetFunction to targetObject.
					if (delayTime != 0)
						Invoke ("CallTargetFunction", delayTime);
				}
			}
		}
	}
	public void CallTargetFunction(){

		gameObject.transform.localScale = new Vector3(1,1);
		targetObject.SendMessage(targetFunction);
	}

	IEnumerator MoveScalpelOut(){
		yield return new WaitForSeconds (1f);
		// Input is locked 1 s after the fourth cut, so release and drag are ignored while the
		// scalpel leaves.
		isDragging = true;
		gameObject.GetComponent<moveTo> ().MoveOutOfScreen = true;
		gameObject.GetComponent<moveTo> ().enabled = true;
		// Hides the wound pointers and the cut marks, and shows the finished cut.
		StuntScene_Objects.woundPointers.SetActive (false);
		StuntScene_Objects.cutComplete.SetActive (true);
		StuntScene_Objects.scalpelCuts.SetActive (false);
		yield return new WaitForSeconds (1.1f);
		// Waits for moveTo to carry the scalpel off before the next tool is shown.
		StuntScene_Objects.callShowNextTool ();

	}

}
