/*
 * Makes an object draggable with the mouse and reports, by SendMessage to targetObject, when it
 * has been dragged onto collisionObject. Start slides it in to XPos_moveOnActive. A press sends
 * targetFunctionOnClick and shrinks, swaps or rotates the object, and a release puts it back.
 * During a drag its box bounds, or those of collidingObject if set, are tested against
 * collisionObject's. On the first overlap isDragging latches true, which leaves the object where
 * it is and makes later releases and drags do nothing, and targetFunction is sent, optionally
 * after delayTime.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class NewHeartDAC : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    Quaternion startRotation;
    public GameObject collidingObject;
    public GameObject collisionObject;
    public GameObject targetObject;
    public string targetFunction;
    public string targetFunctionOnClick;
    public AudioClip Pressing;
    public float XPos_moveOnActive;
    public float rotationDegree_OnClick;
    public float delayTime;
    public float time;
    Vector3 startPosition;

    /// <summary>
    /// Set only on a successful overlap and never cleared here, so it marks the drag as finished
    /// rather than in progress.
    /// </summary>
    public bool isDragging;
    public bool rotateFlag;
    public bool sizeFlag;
    public bool changeToolFlag;

    // Use this for initialization
    void Start()
    {

		if (gameObject.GetComponent<AudioSource>() == null)
		{
			gameObject.AddComponent<AudioSource> ();
		}
		gameObject.GetComponent<AudioSource>().playOnAwake = false;
		gameObject.GetComponent<AudioSource>().clip = Pressing;
        startRotation = gameObject.transform.localRotation;
        // Slides to XPos_moveOnActive over 1 s, keeping the current y.
        iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));

    }

    void OnMouseDown()
    {
        gameObject.GetComponent<AudioSource>().Play();
        startPosition = gameObject.transform.position;
        // A finished tool still plays the press sound but does nothing else.
        if (isDragging)
        {
            return;
        }
        targetObject.SendMessage(targetFunctionOnClick);

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // offset keeps the grip point under the cursor; because it also holds the depth difference
        // from the z=0 conversion, adding it back in OnMouseDrag keeps the object's original z.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        iTween.Pause(gameObject, "ScaleBy");

        if (changeToolFlag)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            // Picked-up size is 0.4; OnMouseUp restores 0.3 and a hit sets 1.
            gameObject.transform.localScale = new Vector3(0.4f, 0.4f);
        }
        if (rotateFlag)
        {

            iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localEulerAngles.x, "y", gameObject.transform.localEulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));
        }


    }



    void OnMouseUp()
    {
        if (isDragging)
        {
            return;
        }
        iTween.Resume(gameObject, "ScaleBy");
        gameObject.transform.position = startPosition;
        gameObject.transform.localScale = new Vector3(0.3f, 0.3f);
        gameObject.transform.rotation = startRotation;

    }

    void OnMouseDrag()
    {

        if (isDragging)
        {
            return;
        }

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // The target must be active and have an enabled BoxCollider, so turning that collider off
        // stops any further match.
        if (collidingObject == null && collisionObject.activeSelf == true && collisionObject.GetComponent<BoxCollider>() != null && collisionObject.GetComponent<BoxCollider>().enabled)
        {
            if (gameObject.
                 GetComponent<BoxCollider>().bounds.
                 Intersects(collisionObject.GetComponent<BoxCollider>().bounds))
            {
                isDragging = true;
                Debug.Log("colliding");
                gameObject.transform.localScale = new Vector3(1, 1);
                targetObject.SendMessage(targetFunction);
            }
        }
        else if(collidingObject != null && collisionObject.activeSelf == true && collisionObject.GetComponent<BoxCollider>() != null && collisionObject.GetComponent<BoxCollider>().enabled)
		{
			if (collidingObject.
				GetComponent<BoxCollider>().bounds.
				Intersects(collisionObject.GetComponent<BoxCollider>().bounds))
			{
				isDragging = true;
				Debug.Log("colliding");
				// Only this branch honours delayTime; when collidingObject is null, the message is
				// sent at once.
				if (delayTime == 0)
				{
					gameObject.transform.localScale = new Vector3(1, 1);
					targetObject.SendMessage(targetFunction);
				}
				else
				{
					// During the delay the object keeps its current scale; CallTargetFunction sets
					// scale 1 when the message goes out.
					Invoke("CallTargetFunction",delayTime);
				}

			}
        }

    }
	public void CallTargetFunction()
	{	
		gameObject.transform.localScale = new Vector3(1, 1);
		targetObject.SendMessage(targetFunction);
	}
}
