/*
 * Drags a cutting tool over the targets in collisionObjects. After three are cut, it runs a timed
 * sequence that takes the heart away on a tray and advances the scene's tool stage. Press and drag
 * mirror NewHeartDAC's pick-up handling, but every active target that collidingObject overlaps
 * during a drag is deactivated and counted in veinCut. HeartReplaceScene_Objects is used directly
 * for the sound on gpTools[1], the scissor flicker, the heart, the tray and callShowNextTool, so
 * that reference must be assigned.
 */
using UnityEngine;
using System.Collections;
using Firebase.Analytics;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class ScissorDMC : MonoBehaviour
{
    public HeartReplaceScene HeartReplaceScene_Objects;
    Vector3 screenPoint;
    Vector3 offset;
    Quaternion startRotation;
    /// <summary>
    /// Counts targets cut; each is deactivated when cut, so the activeSelf check keeps it from
    /// counting twice.
    /// </summary>
    int veinCut;
    public GameObject collidingObject;
    public GameObject targetObject;
    public string targetFunction;
    public string targetFunctionOnClick;
    public AudioClip Pressing;
    public float XPos_moveOnActive;
    public float rotationDegree_OnClick;
    public float delayTime;
    public float time;
    public bool isDragging;
    public bool rotateFlag;
    public bool sizeFlag;
    public bool changeToolFlag;
    Vector3 startPosition;

    public GameObject[] collisionObjects;
    /// <summary>
    /// Not assigned in this class; while it is false, a release returns the tool to startPosition
    /// and stops the flicker.
    /// </summary>
    public bool isCollided = false;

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
        iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));

    }

    void OnMouseDown()
    {
        gameObject.GetComponent<AudioSource>().Play();
        // Unlike NewHeartDAC, a press has no finished-state check, so it always resends
        // targetFunctionOnClick.
        startPosition = gameObject.transform.position;
        {
            targetObject.SendMessage(targetFunctionOnClick);

            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            // Pauses the ScaleTo pulse, whereas NewHeartDAC pauses ScaleBy; the matching Resume is
            // in OnMouseUp.
            iTween.Pause(gameObject, "ScaleTo");
            if (changeToolFlag)
            {
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                gameObject.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                gameObject.transform.localScale = new Vector3(1.2f, 1.2f);
            }
            if (rotateFlag)
            {

                iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localEulerAngles.x, "y", gameObject.transform.localEulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));
            }
        }

    }

    void OnMouseUp()
    {
        if (isDragging)
        {
            return;
        }
        // Release silences the scissor sound that ScissorBtnPressed started.
        HeartReplaceScene_Objects.gpTools[1].GetComponent<AudioSource>().Stop();
        transform.rotation = startRotation;
        gameObject.transform.localScale = new Vector3(1f, 1f);
        if (isCollided == false)
        {
            gameObject.transform.position = startPosition;
            iTween.Resume(gameObject, "ScaleTo");
            HeartReplaceScene_Objects.Scissor.GetComponent<ImageChanging>().enabled = false;
        }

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

        for (int i = 0; i <= collisionObjects.Length - 1; i++) // where i is the index of your array
        {
            // Requires collidingObject: when it is null no target is ever hit, unlike NewHeartDAC,
            // which falls back to this object's own collider.
            if (collidingObject != null && collisionObjects[i].activeSelf == true && collisionObjects[i].GetComponent<BoxCollider>() != null && collisionObjects[i].GetComponent<BoxCollider>().enabled)
            {
                if (collidingObject.
                     GetComponent<BoxCollider>().bounds.
                     Intersects(collisionObjects[i].GetComponent<BoxCollider>().bounds))
                {
                    Debug.Log("colliding" + i);
                    collisionObjects[i].SetActive(false);
                    veinCut++;
                    // Example: the third distinct target cut makes veinCut 3, which sets the
                    // heart's sorting order to 11, starts its Animator and begins the tray
                    // sequence.
                    if (veinCut >= 3)
                    {
                        HeartReplaceScene_Objects.Heart.GetComponent<tk2dSprite>().SortingOrder = 11;
                        HeartReplaceScene_Objects.Heart.GetComponent<Animator>().enabled = true;
                        StartCoroutine(MoveHeartOnTray());

                    }
                    // With delayTime 0 no targetFunction is sent for a cut; otherwise one is sent
                    // per cut after the delay.
                    if (delayTime != 0)
                    {
                        Invoke("CallTargetFunction", delayTime);
                    }

                }
            }
        }

    }
    public void CallTargetFunction()
    {
        gameObject.transform.localScale = new Vector3(1, 1);
        targetObject.SendMessage(targetFunction);
    }
    /// <summary>
    /// Timeline after the third cut: at 0.5 s the tool leaves; at 2 s the heart swaps to the tray;
    /// at 3 s the tray drops to y -6 and hides the heart on arrival; at 4.5 s the tray returns to y
    /// -4.12; at 6 s the next tool is shown.
    /// </summary>
    IEnumerator MoveHeartOnTray()
    {
        yield return new WaitForSeconds(0.5f);

        HeartReplaceScene_Objects.gpTools[1].GetComponent<AudioSource>().Stop();
        // moveTo acts only in OnEnable, so setting the flag and then enabling it sends the tool to
        // x -10; this works only if the component was disabled before.
        gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
        gameObject.GetComponent<moveTo>().enabled = true;

        yield return new WaitForSeconds(1.5f);
        // Latching isDragging here makes further drags and releases do nothing.
        isDragging = true;
        HeartReplaceScene_Objects.Heart.SetActive(false);
        HeartReplaceScene_Objects.heartInTray.SetActive(true);

        yield return new WaitForSeconds(1f);

        // oncomplete calls DisableHeartInTray on this object once the tray reaches y -6.
        iTween.MoveTo(HeartReplaceScene_Objects.tray, iTween.Hash("x", HeartReplaceScene_Objects.tray.transform.position.x, "y", -6f, "time", 1f, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DisableHeartInTray"));

        yield return new WaitForSeconds(1.5f);

        iTween.MoveTo(HeartReplaceScene_Objects.tray, iTween.Hash("x", HeartReplaceScene_Objects.tray.transform.position.x, "y", -4.12f, "time", 1f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(1.5f);
        HeartReplaceScene_Objects.callShowNextTool();
    }

    public void DisableHeartInTray()
    {
        HeartReplaceScene_Objects.heartInTray.SetActive(false);
    }
}
