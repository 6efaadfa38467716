/*
 * Drag handler for a tray item: pressing stops its ScaleTo pulse and shows the Pointer target,
 * dragging follows the mouse, and releasing early tweens it back to the tray. When its collider
 * overlaps the Pointer, input locks, the item hides and BpMachine appears. ShowBpAnim must be
 * called from outside after that; it plays the machine for four seconds, then RemoveMachine and
 * onComplete hide the machine, slide the item off and bring Cotton in.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBpMachine : MonoBehaviour
{
    private Vector3 screenPoint;
    /// <summary>
    /// Object position minus the mouse's world point at press time, added on each drag frame so the
    /// item keeps its grab point instead of snapping to the cursor.
    /// </summary>
    private Vector3 offset;
    public GameObject BpMachine;
    public GameObject Cotton;
    public GameObject Pointer;
    private bool isDrag;
    /// <summary>
    /// Set on the first overlap with the Pointer and never cleared, so later presses and releases
    /// are ignored and the item is not sent back to the tray.
    /// </summary>
    private bool iscollide;

    void OnMouseDown()
    {
        if (!iscollide)
        {

            GetComponent<ScaleTo>().enabled = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            Pointer.transform.position = new Vector3(1.46f, -1.45f, 0);
            Pointer.SetActive(true);
        }
    }
    private void OnMouseUp()
    {
        if (!iscollide)
        {
            GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(gameObject, new Vector3(0, -4.14f, 0), 0.3f);
            Pointer.SetActive(false);
        }
    }

    void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isDrag = true;
            iscollide = true;
            // The Pointer stays visible at this new spot until ShowBpAnim hides it.
            Pointer.transform.position = new Vector3(2.31f, -0.17f, 0);
            BpMachine.SetActive(true);
            // characterID is used directly as a child index under BpMachine's child 2, so it must
            // be below that child's child count.
            BpMachine.transform.GetChild(2).transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
            gameObject.GetComponent<MeshRenderer>().enabled = false;
        }
    }
   

    public void ShowBpAnim()
    {

        Pointer.SetActive(false);

        BpMachine.transform.GetChild(1).GetComponent<AudioSource>().enabled = true;
        iTween.ScaleTo(BpMachine.transform.GetChild(1).gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "looptype", iTween.LoopType.pingPong));
        BpMachine.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;
        // RemoveMachine is invoked by name after 4 seconds, so renaming it breaks the delayed call
        // without a compile error.
        Invoke("RemoveMachine", 4);
    }

    public void RemoveMachine()
    {
       
        BpMachine.transform.GetChild(1).GetComponent<AudioSource>().enabled = false;
        BpMachine.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = false;
        iTween.MoveTo(gameObject, iTween.Hash("x", -0.1751425f, "y", -3.81f, "time", 0.4f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
        Pointer.SetActive(false);
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        BpMachine.SetActive(false);
        
    }
    void onComplete()
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", -8, "time", 1, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(Cotton, iTween.Hash("x", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
            Destroy(gameObject.GetComponent<DragBpMachine>());
        }
    }
