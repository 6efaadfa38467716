/*
 * Drag handler for an electrode aimed at one of two fixed spots, chosen by
 * GameManager.Instance.isBrain. Pressing places the Pointer there, dragging follows the mouse, and
 * releasing early returns the electrode to the tray. On overlap, input locks and the matching
 * machine is shown and grown. A chain of Invoke calls then pulses the machine's first child for
 * five seconds, shows Baloons, slides the machines and electrode off and Next in, and finally
 * parks and deactivates the electrode.
 */
using UnityEngine;

public class ElectrodeScript : MonoBehaviour
{
   
    public GameObject XrayMachine;

    public GameObject KidneyXrayMachine;
    public GameObject Pointer;
    public GameObject Next;
    public GameObject Baloons;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    private bool IsDone;
    /// <summary>
    /// Set together with IsDone on the first overlap: isDragging stops further drag moves, while
    /// IsDone blocks press and release.
    /// </summary>
    private bool isDragging;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        if (!IsDone)
        {
            GetComponent<ScaleTo>().enabled = false;
            // Resets, over 0.5 s, the size the disabled ScaleTo pulse left.
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            Pointer.SetActive(true);
            if (GameManager.Instance.isBrain)
                Pointer.transform.position = new Vector3(.08f, 2.94f, 0f);
            else
                Pointer.transform.position = new Vector3(.08f, -1.97f, 0f);

            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }
    private void OnMouseUp()
    {
        if (!IsDone)
        {
            GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);
            iTween.MoveTo(gameObject, new Vector3(0, -4.39f, 0), .2f);
        }
    }

    void OnMouseDrag()
    {
        if (isDragging)
            return;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;
        // Reads this object's own BoxCollider, which has to be present since no RequireComponent
        // attribute adds it.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            IsDone = true;
            isDragging = true;
            // Whenever isBrain is false, including when isKidney is also false, the kidney machine
            // path is taken.
            if (GameManager.Instance.isBrain)
            {
                XrayMachine.SetActive(true);
                iTween.ScaleTo(XrayMachine, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "easetype", iTween.EaseType.linear));
                gameObject.transform.position = new Vector3(-0.15f, 2.39f, 0);
            }
            else
            {
                KidneyXrayMachine.SetActive(true);
                iTween.ScaleTo(KidneyXrayMachine, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "easetype", iTween.EaseType.linear));
                gameObject.transform.position = new Vector3(0, -2.77f, 0);
            }

            Pointer.SetActive(false);
            // The 0.8 s delay matches the machine's grow tween, so the pulse starts once the
            // machine is full size.
            Invoke("ScalePointer", .8f);
        }
    }
    public void ScalePointer()
    {

        if (GameManager.Instance.isBrain)
        {
                iTween.ScaleTo(XrayMachine.transform.GetChild(0).gameObject, iTween.Hash("x", 1.4f, "y", 1.4f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        }
        else
            iTween.ScaleTo(KidneyXrayMachine.transform.GetChild(0).gameObject, iTween.Hash("x", 1.4f, "y", 1.4f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

        // The pulse runs for these 5 s before OnComplete; its pingpong loop is not stopped here.
        Invoke("OnComplete", 5);
    }
    public void OnComplete()
    {
        Baloons.SetActive(true);
        // Both machines are tweened off without checking which one was shown.
        iTween.MoveTo(KidneyXrayMachine, iTween.Hash("x", -10, "time", 0.8f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(XrayMachine, iTween.Hash("x", -10, "time", 0.8f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("x", -5, "time", 0.8f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Next, iTween.Hash("x", 2.33f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        Invoke("onDone", 1f);
    }
    public void onDone()
    {
        gameObject.transform.position = new Vector3(-8f, -2.6f, 0);
        gameObject.SetActive(false);
    }
}
