/*
 * Drag handler for a mask: pressing shows the Pointer at a fixed spot above and stops the ScaleTo
 * pulse, and releasing early returns the mask to the tray. Once MaskCollider overlaps the Pointer,
 * input locks, the mask snaps into place and OxyMachine slides in. This script stays attached, but
 * every handler is blocked from then on.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragMask : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject MaskCollider;
    public GameObject OxyMachine;
    public GameObject Pointer;
    private bool isDrag;
    private bool iscollide;

      void OnMouseDown()
    {
        if (!iscollide)
        {

            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            Pointer.transform.position = new Vector3(0.06f, 1.94f, 0);
            // Reset because the disabled ScaleTo may have left the mask mid-pulse.
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            Pointer.SetActive(true);
            GetComponent<ScaleTo>().enabled = false;
        }
    }
    private void OnMouseUp()
    {
        if (!iscollide)
        {
            iTween.MoveTo(gameObject, new Vector3(-0.1751425f, -3.81f, 0), 0.2f);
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
        if (MaskCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isDrag = true;
            iscollide = true;
            Pointer.SetActive(false);
            Debug.Log("collide");
            // Snaps to a fixed fitting position rather than the drop point. ScaleTo stays disabled
            // because the release branch no longer runs.
            gameObject.transform.position = new Vector3(0.12f, 1.48f, 0);
            onComplete();
        }
    }

    void onComplete()
    {
        iTween.MoveTo(OxyMachine, iTween.Hash("x", -1.76, "time", 1, "easetype", iTween.EaseType.linear));
    }
}
