/*
 * Drag handler for a syringe: pressing tilts it and shows the Pointer, and releasing early tilts
 * it back and returns it to the tray. When InjectionCollider overlaps the Pointer, input locks and
 * the syringe rotates and moves to a per-character spot. iTween then calls injectPatient, which
 * pushes Pullar, empties Filler and starts Update fading DetEffect. When the Pullar move ends,
 * MoveOut slides the syringe off and Mask in, and onComplete removes this script.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragInjection : MonoBehaviour
{

    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject InjectionCollider;
    public GameObject Pullar;
    public GameObject Filler;
    public GameObject Pointer;
    public GameObject DetEffect;
    public GameObject Mask;
    private bool isDrag;
    private bool isFill;
    private bool iscollide;

    void OnMouseDown()
    {
        if (!iscollide)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            iTween.RotateTo(gameObject, new Vector3(0, 0, 43.63f), 0.2f);
            Pointer.SetActive(true);
        }
    }
    private void OnMouseUp()
    {
        if (!iscollide)
        {
            Pointer.SetActive(false);
            iTween.RotateTo(gameObject, new Vector3(0, 0, 90), 0.2f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", -4.14f, "time", 0.3f));
        }
    }

    public void injectPatient()
    {
        GetComponent<AudioSource>().enabled = true;
        isFill = true;
        // Shifts Pullar by (-0.6, -0.4) from its current position over 2.3 s. iTween calls MoveOut
        // by name when that move ends, after Filler has already reached zero at 2 s.
        iTween.MoveTo(Pullar, iTween.Hash("x", Pullar.transform.position.x-0.6f, "y", Pullar.transform.position.y-0.4f, "time", 2.3f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveOut"));
        iTween.ScaleTo(Filler, iTween.Hash("y", 0, "time", 2, "easetype", iTween.EaseType.linear));
    }
    public void MoveOut()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", -8, "time", 1, "easetype", iTween.EaseType.linear,"oncompletetarget", gameObject,"oncomplete","onComplete"));
        iTween.MoveTo(Mask, iTween.Hash("x", 0, "time", 1, "easetype", iTween.EaseType.linear));
    }
    void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        if (InjectionCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            iscollide = true;
            isDrag = true;
            Pointer.SetActive(false);
            // The 1 s rotation and move run together, so injectPatient starts once the syringe is
            // in place.
            iTween.RotateTo(gameObject, iTween.Hash("z", 124, "time", 1, "easetype", iTween.EaseType.linear));
            // Character 1 uses x -0.09 and every other character uses x 0.19, both at y 0.47.
            if (GameManager.Instance.characterID == 1)
                iTween.MoveTo(gameObject, iTween.Hash("x", -0.09, "y", 0.47, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "injectPatient"));
            else
                iTween.MoveTo(gameObject, iTween.Hash("x", 0.19, "y", 0.47, "time", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "injectPatient"));
        }
    }

    private void Update()
    {
        if(isFill)
        {
            // Alpha drops 0.007 per frame while positive, so from 1 it needs 143 frames. The last
            // step can leave it slightly below zero; for example, 0.005 becomes -0.002.
            if (DetEffect.GetComponent<tk2dSprite>().color.a > 0)
                DetEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, DetEffect.GetComponent<tk2dSprite>().color.a - 0.007f);
            else
                isFill = false;
        }
    }
    void onComplete()
    {
        Destroy(gameObject.GetComponent<DragInjection>());
    }
}
