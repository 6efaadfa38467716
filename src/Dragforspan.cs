/*
 * Drag handler for a cleaning tool that wipes CottonEffect away: Start slides the tool in to
 * XPos_moveOnActive, and while it is held its mesh is hidden and child 0 is shown and used for the
 * overlap test. Each drag frame over CottonEffect lowers the sprite's alpha. Once alpha reaches
 * zero, isDone locks input, onComplete slides the tool off, and NextTool asks
 * HeartCleaning_Objects for the next tool and destroys this whole GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Dragforspan : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject CottonEffect;
    public GameObject pointer;
    public float XPos_moveOnActive;
    public HeartCleaning HeartCleaning_Objects;
    /// <summary>
    /// Gates press, release and drag alike; it is set before onComplete so the exit tween starts
    /// only once.
    /// </summary>
    private bool isDone;
    void Start()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));

    }

    void OnMouseDown()
    {
        if (!isDone)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            GetComponent<ScaleTo>().enabled = false;
            GetComponent<MeshRenderer>().enabled = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            iTween.ScaleTo(gameObject, new Vector3(1, 1, 1), 0.2f);
            pointer.SetActive(true);
        }
    }
    private void OnMouseUp()
    {
        if (!isDone)
        {
            GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(gameObject, new Vector3(0, -4.1026f, 0), 0.2f);
            GetComponent<MeshRenderer>().enabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            pointer.SetActive(false);
        }
    }

    void OnMouseDrag()
    {
        if (isDone)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds))
        {
            if (CottonEffect.GetComponent<tk2dSprite>().color.a > 0)
            {
                pointer.SetActive(false);
                // Alpha falls 0.005 per overlapping drag frame, so from 1 it takes 200 frames; the
                // Pointer is hidden once wiping begins.
                CottonEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, CottonEffect.GetComponent<tk2dSprite>().color.a - 0.005f);
            }
            else
            {
                isDone = true;
                onComplete();
            }

        }


    }

    public void NextTool()
    {
        HeartCleaning_Objects.callShowNextTool();
        // The GameObject itself is destroyed here, not just this script.
        Destroy(this.gameObject);
    }

    void onComplete()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", -8, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "NextTool"));
    }
}
