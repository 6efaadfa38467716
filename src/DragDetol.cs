/*
 * Drag handler for a wiping tool that fills in CottonEffect: pressing straightens and unscales the
 * tool and places the Pointer, dragging follows the mouse, and releasing tilts it back to the
 * tray. While DetCollider overlaps CottonEffect, the sprite's alpha rises on each drag frame with
 * the sound on. At full alpha, onComplete brings Injection in and removes this script. The three
 * public flags choose where the Pointer goes and how Injection appears.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragDetol : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject CottonEffect;
    public GameObject DetCollider;
    public GameObject Pointer;
    public GameObject Injection;
    public bool isOperation;
    public bool isMouthStitch;
    public bool isCheckUp;

    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        gameObject.GetComponent<ScaleTo>().enabled = false;
        iTween.RotateTo(gameObject, new Vector3(0,0,0), 0.2f);
        iTween.ScaleTo(gameObject, new Vector3(1, 1, 1), 0.2f);
        // With isMouthStitch set and isCheckUp clear, the Pointer keeps whatever position it
        // already had.
        if (!isMouthStitch)
            Pointer.transform.position = CottonEffect.transform.position;
        if (isCheckUp)
        {
            // For check-ups, every character except ID 1 has CottonEffect moved to a fixed spot
            // before the Pointer is placed on it.
            if (GameManager.Instance.characterID != 1)
                CottonEffect.transform.position = new Vector3(-1.17f, -0.38f, 0);
            Pointer.transform.position = CottonEffect.transform.position;
        }
        Pointer.SetActive(true);
    }
  private void OnMouseUp()
    {
        iTween.RotateTo(gameObject, new Vector3(0, 0,55), 0.2f);
        gameObject.GetComponent<ScaleTo>().enabled = true;
        iTween.MoveTo(gameObject, new Vector3(0, -4.1026f, 0), 0.2f);
        Pointer.SetActive(false);
        gameObject.GetComponent<AudioSource>().enabled = false;
    }
    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
       
        if (DetCollider.GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds))
        {
            Pointer.SetActive(false);
            gameObject.GetComponent<AudioSource>().enabled = true;
            // Alpha grows 0.005 per overlapping drag frame, so from 0 it takes 200 such frames to
            // reach 1; dragging off the spot pauses it and mutes the sound.
            if (CottonEffect.GetComponent<tk2dSprite>().color.a < 1)
                CottonEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, CottonEffect.GetComponent<tk2dSprite>().color.a + 0.005f);
            else
                onComplete();
        }
        else
            gameObject.GetComponent<AudioSource>().enabled = false;

    }

    void onComplete()
    {
        GetComponent<AudioSource>().enabled = false;
        if (isOperation)
            Injection.SetActive(true);
        else
            iTween.MoveTo(Injection, iTween.Hash("x", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("x", -8, "time", 0.5f, "easetype", iTween.EaseType.linear));
        Destroy(gameObject.GetComponent<DragDetol>());
    }
}
