/*
 * Drag handler for a thermometer: pressing shrinks it to 0.8, straightens it and shows the
 * Pointer, and releasing early tilts it to 50 degrees and returns it to the tray. On overlap with
 * the Pointer, input locks and ThermoAnim plays with the tool snapped into place. Three seconds
 * later, onComplete hides ThermoAnim, slides the tool off and StethoScop in, and removes this
 * script.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class DragThermometer : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject ThermoCollider;
    public GameObject ThermoAnim;
    public GameObject Pointer;
    public GameObject StethoScop;
    private bool isDrag;
    /// <summary>
    /// Set on the first hit and never cleared, so releasing no longer returns the tool while the
    /// three-second reading runs.
    /// </summary>
    private bool iscollide;

    void OnMouseDown()
    {
        if (!iscollide)
        {

            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            // A fixed scale of 0.8 replaces whatever size the disabled ScaleTo pulse left.
            gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 0.2f);
            Pointer.SetActive(true);
            GetComponent<ScaleTo>().enabled = false;
        }
    }
    private void OnMouseUp()
    {
        if (!iscollide)
        {
            iTween.RotateTo(gameObject, new Vector3(0, 0, 50), 0.2f);
            iTween.MoveTo(gameObject, new Vector3(0, -4.1f, 0), 0.2f);
            GetComponent<ScaleTo>().enabled = true;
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
        if (ThermoCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isDrag = true;
            iscollide = true;
            Pointer.SetActive(false);
            Debug.Log("collide");
            ThermoAnim.SetActive(true);
            gameObject.transform.position = new Vector3(0.49f, 1.6f, 0);
            // ThermoAnim stays active for these 3 s, after which onComplete turns it off.
            Invoke("onComplete",3);
        }
    }

    void onComplete()
    {
        ThermoAnim.SetActive(false);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8, "time", 1, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(StethoScop, iTween.Hash("x", 0, "time", 1, "easetype", iTween.EaseType.linear));
        Destroy(gameObject.GetComponent<DragThermometer>());
       
    }
}
