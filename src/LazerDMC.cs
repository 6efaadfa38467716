/*
 * Laser tool for a cleaning step, which slides in on Start. While it is dragged, collidingObject's
 * bounds are tested against each active target in collisionObjects. A hit locks the tool beside
 * that target, hides the target, shows the laser dot, and enables ScaleUpDown on the Bumps entry
 * with the same index. About 2.2 seconds later CallTargetFunction unlocks the tool and sends it
 * back. After the fifth hit, MoveLazerOut restores all targets, moves the tool off screen, and
 * asks HeartCleaning for the next tool. Bumps must have at least as many entries as
 * collisionObjects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(AudioSource))]
public class LazerDMC : MonoBehaviour {

	public HeartCleaning HeartCleaning_Objects;

	private Vector3 screenPoint;
	private Vector3 offset;
	private Quaternion startRotation;
	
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
	/// Counts hits over the tool's life. Nothing in this script resets it.
	/// </summary>
	private int BumpsCount = 0;

	public GameObject[] collisionObjects;
	public GameObject[] Bumps;

	void Start()
	{
		if(this.gameObject.GetComponent<AudioSource>() == null)
		{
			this.gameObject.AddComponent<AudioSource>();
		}

		this.gameObject.GetComponent<AudioSource>().playOnAwake = false;

		this.gameObject.GetComponent<AudioSource>().clip = Pressing;

		startRotation = this.gameObject.transform.localRotation;

		iTween.MoveTo(this.gameObject, iTween.Hash("x", XPos_moveOnActive, "y", this.gameObject.transform.position.y, "time", 1f , "easeType", iTween.EaseType.linear));
	}

	void OnMouseDown()
	{
		this.gameObject.GetComponent<AudioSource>().Play();


		// The return spot is fixed at (0, -4.9, 0) rather than the position at press time.
		// OnMouseUp and CallTargetFunction both send the tool there.
		startPosition = new Vector3 (0, -4.9f, 0);
		
		// SendMessage calls the method named by targetFunctionOnClick on targetObject each time
		// the tool is pressed.
		targetObject.SendMessage(targetFunctionOnClick);

		screenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
		offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

		iTween.Pause (this.gameObject, "ScaleTo");


		HeartCleaning_Objects.lazerFire.SetActive (true);

		if(changeToolFlag)
		{
			this.gameObject.GetComponent<MeshRenderer>().enabled = false;
			this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			this.gameObject.transform.localScale = new Vector3(1f, 1f);
		}

		if(rotateFlag)
		{
			iTween.RotateTo(this.gameObject, iTween.Hash("x", this.gameObject.transform.localEulerAngles.x, "y", this.gameObject.transform.localEulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));
			
		}
	}

	void OnMouseUp()
	{
		// While the tool is locked on a target, releasing it does nothing. CallTargetFunction
		// performs the reset instead.
		if(!isDragging)
		{
			iTween.Resume (this.gameObject, "ScaleTo");

			this.gameObject.transform.position = startPosition;

			this.gameObject.transform.localScale = new Vector3(1f, 1f);
			this.gameObject.transform.rotation = startRotation;

			HeartCleaning_Objects.lazerFire.SetActive (false);
			HeartCleaning_Objects.lazerDot.GetComponent<MeshRenderer>().enabled = false;

		}

	}

	void OnMouseDrag()
	{
		// These two lines run before the lock check, so the fire effect stays on while the pointer
		// is held, even during a lock.
		iTween.Pause (this.gameObject, "ScaleTo");
		HeartCleaning_Objects.lazerFire.SetActive (true);

		if(isDragging)
		{
			return;
		}

		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		
		// The first active target with an enabled collider that collidingObject overlaps wins. The
		// loop then breaks, so each drag frame handles at most one hit.
		for(int i = 0; i <= collisionObjects.Length-1; i++)
		{	
			if(collidingObject != null && collisionObjects[i].activeSelf == true)
			{
				if(collisionObjects[i].GetComponent<BoxCollider>() != null && collisionObjects[i].GetComponent<BoxCollider>().enabled == true)
				{

			 if(collidingObject.GetComponent<BoxCollider>().bounds.Intersects( collisionObjects[i].GetComponent<BoxCollider>().bounds ) == true)
			{
				Debug.Log("colliding" + i);
				isDragging = true;
				// Places the tool 2 units right of and 2 below the target. For example, a target
				// at (1, 3, 0) puts the tool at local position (3, 1, 0).
				this.gameObject.transform.localPosition = new Vector3 (collisionObjects[i].transform.position.x + 2f, collisionObjects[i].transform.position.y - 2f, collisionObjects[i].transform.position.z);
				// Deactivating the target keeps it from being hit again, because the loop skips
				// inactive entries.
				collisionObjects[i].SetActive(false);
				HeartCleaning_Objects.lazerDot.GetComponent<AudioSource>().Play();
				HeartCleaning_Objects.lazerDot.GetComponent<MeshRenderer>().enabled = true;

				Bumps[i].transform.GetChild(0).GetComponent<ScaleUpDown>().enabled = true;

				BumpsCount++;

				Invoke("CallTargetFunction", 2.2f);

				// On the fifth hit, the coroutine first waits 3 seconds, which is after the
				// 2.2-second unlock, before sending the tool away.
				if(BumpsCount >= 5)
				{
					StartCoroutine(MoveLazerOut());
				}

				if(delayTime == 0)
				{
					break;
				}
				
				Invoke("CallTargetFunction", delayTime);
				break;
			}

				}

			}


		}
		


	}


	/// <summary>
	/// Undoes the hit state: it unlocks dragging, hides the fire and the dot, returns the tool to
	/// startPosition, and resumes its idle scaling.
	/// </summary>
	public void CallTargetFunction()
	{
		isDragging = false;


		HeartCleaning_Objects.lazerFire.SetActive (false);
		
		this.gameObject.transform.position = startPosition;

		HeartCleaning_Objects.lazerDot.GetComponent<MeshRenderer>().enabled = false;
		iTween.Resume (this.gameObject, "ScaleTo");
	}

	IEnumerator MoveLazerOut()
	{
		yield return new WaitForSeconds(3);
		HeartCleaning_Objects.Pointers.SetActive(false);

		// Reactivates every target that earlier hits had hidden.
		for(int i = 0; i <= collisionObjects.Length-1; i++)
		{
			collisionObjects[i].SetActive(true);
		}

		// Locks input again, so the tool cannot be dragged while moveTo carries it off screen.
		isDragging = true;
		this.gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
		this.gameObject.GetComponent<moveTo>().enabled = true;
		
		yield return new WaitForSeconds(1.1f);

		// Waits 1.1 seconds for the exit move before handing off to the next tool.
		HeartCleaning_Objects.callShowNextTool();
	}

}
