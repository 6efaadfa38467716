/*
 * Makes a tool draggable across up to five targets. On Start it slides to XPos_moveOnActive. A
 * press records the start position, plays a sound and messages targetObject. Dragging follows the
 * cursor and tests collidingObject's box against each usable entry in collisionObjects. A hit
 * locks the tool beside that target, hides the target, marks the Bump with the same index and
 * releases the tool 2.2 s later. After the fifth hit the tool leaves the screen and HeartCleaning
 * advances to the next tool.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Start still adds an AudioSource if none is found, then sets its clip to Pressing with
/// playOnAwake off.
/// </summary>
[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(AudioSource))]
public class CreamDMC : MonoBehaviour {
	
	public HeartCleaning HeartCleaning_Objects;
	private Vector3 screenPoint;
	private Vector3 offset;

	private Quaternion startRotation;
	public GameObject collidingObject; //will take its value from inspector
	public GameObject targetObject;    //will take its value from inspector
    public string targetFunction;
    public string targetFunctionOnClick;
	public AudioClip Pressing;
	public float XPos_moveOnActive;
	public float rotationDegree_OnClick;
	public float delayTime;
	public float time;
	/// <summary>
	/// While true, both mouse-up and drag handling are skipped. It is set during a hit's 2.2 s lock
	/// and permanently once the tool leaves.
	/// </summary>
	public bool isDragging = false;
	public bool rotateFlag = false;
	public bool sizeFlag = false;
	public bool changeToolFlag = false;
	private Vector3 startPosition;
	/// <summary>
	/// Counts successful hits; the fifth one starts MoveLazerOut.
	/// </summary>
	private int BumpsCount = 0;
	/// <summary>
	/// Index of the latest hit, which CallTargetFunction uses to pick the Bump to pulse.
	/// </summary>
	private int woundNumber;
	public GameObject[] collisionObjects;

	public GameObject[] Bumps;

	void Start (){
		if (gameObject.GetComponent<AudioSource> () == null) {
			gameObject.AddComponent<AudioSource> ();
		}
		gameObject.GetComponent<AudioSource> ().playOnAwake = false;
		gameObject.GetComponent<AudioSource> ().clip = Pressing;
		// Only x changes, since y is passed as its current value; the slide takes 1 s.
		iTween.MoveTo (gameObject,iTween.Hash("x",XPos_moveOnActive,"y",gameObject.transform.position.y,"time",1.0f,"easeType",iTween.EaseType.linear));
	}

	void  OnMouseDown()
	{
		gameObject.GetComponent<AudioSource>().Play ();
		startPosition = gameObject.transform.position;
		targetObject.SendMessage (targetFunctionOnClick);
		screenPoint = Camera.main.WorldToScreenPoint( gameObject.transform.position);
		// Keeps the grab point under the cursor while dragging. The mouse is projected at screen
		// depth 0.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint( new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
		iTween.Pause (gameObject, "ScaleTo");
		// With changeToolFlag the mesh is hidden and child 0 shown, instead of resetting the
		// scale.
		if (changeToolFlag) {
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
		} else {
			gameObject.transform.localScale = new Vector3 (1, 1);
		}
		if (rotateFlag) {
			iTween.RotateTo (gameObject, iTween.Hash ("x", gameObject.transform.localEulerAngles.x, "y", gameObject.transform.localEulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear)); 
		}
	}
	
	/// <summary>
	/// Unless the tool is locked, it snaps back to where the press began, with scale 1 and z
	/// rotation -42.302, and its scale tween resumes.
	/// </summary>
	void OnMouseUp()
	{
		if (isDragging) {
			return;
		}
		iTween.Resume (gameObject, "ScaleTo");
		gameObject.transform.position = startPosition;
		gameObject.transform.localScale = new Vector3 (1, 1);
		gameObject.transform.eulerAngles = new Vector3 (0, 0,-42.302f);

	}
	void OnMouseDrag()
	{
		iTween.Pause (gameObject, "ScaleTo");
		if (isDragging) {
			return;
		} 
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y,0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint( curScreenPoint )   + offset ;
		transform.position = curPosition;
		// Skips targets that are inactive, have no BoxCollider or have it disabled. The break
		// means only the first intersecting target counts per drag frame.
		for (int j = 0; j <= collisionObjects.Length-1; j++) {
			if( collidingObject != null )
			{
				if(collisionObjects[j].activeSelf && collisionObjects[j].GetComponent<BoxCollider>() != null  && collisionObjects[j].GetComponent<BoxCollider>().enabled)
				{
					if( collidingObject.GetComponent<BoxCollider> ().bounds.Intersects (
						collisionObjects[j].GetComponent<BoxCollider> ().bounds ))
					{
						Debug.Log("colliding"+j);
						gameObject.transform.localRotation = Quaternion.Euler(0,0,0);
						woundNumber = j;
						isDragging = true;
						gameObject.GetComponent<BoxCollider>().enabled = false;
						gameObject.transform.localPosition = new Vector3(collisionObjects[j].transform.position.x+1.0f,
						                                                 collisionObjects[j].transform.position.y+1.6f,
						                                                 collisionObjects[j].transform.position.z);
						// The target is disabled and deactivated, so each collisionObjects entry
						// can be hit once.
						collisionObjects[j].GetComponent<BoxCollider>().enabled = false;
						collisionObjects[j].SetActive(false);
						HeartCleaning_Objects.Drop.SetActive(true);
						BumpsCount++;
						// Bumps is read at the same index as collisionObjects, so it needs at
						// least as many entries, and each Bump needs a second child.
						Bumps[j].transform.GetChild(1).gameObject.SetActive(true);
						Invoke ("CallTargetFunction", 2.2f);
						// On the fifth hit, the 2.2 s release still runs before MoveLazerOut's 3 s
						// wait ends.
						if(BumpsCount >= 5)
						{
							StartCoroutine(MoveLazerOut());
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Undoes a hit's lock: it re-enables dragging and the collider, hides the drop, returns the
	/// tool to its press position and starts the hit Bump pulsing.
	/// </summary>
	public void CallTargetFunction()
	{
		isDragging = false;
		gameObject.GetComponent<BoxCollider>().enabled = true;
		HeartCleaning_Objects.Drop.SetActive(false);
		gameObject.transform.position = startPosition;
		Bumps[woundNumber].GetComponent<ScaleUpDown>().enabled = true;
		iTween.Resume (gameObject, "ScaleTo");
		gameObject.transform.eulerAngles = new Vector3 (0, 0,-42.302f);
    }

	/// <summary>
	/// Setting isDragging after 3 s blocks further input. The tool then moves off, and the tool
	/// advances 1.1 s later.
	/// </summary>
	IEnumerator MoveLazerOut()
	{      
		yield return new WaitForSeconds (3.0f);
		isDragging = true;
		this.gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
		this.gameObject.GetComponent<moveTo>().enabled = true;
		yield return new WaitForSeconds (1.1f);
		HeartCleaning_Objects.callShowNextTool();
	}
}
