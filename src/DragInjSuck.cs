using UnityEngine;

/**
     * DragInjSuck script handles the interaction between syring and the wound.
     * handles the suck animation.
     * pusles the wound and changes the trims the scale of wound where the syrings move.
     */

/*Required Box Collider for drag syringe
  */
[RequireComponent(typeof(BoxCollider))]

public class DragInjSuck : MonoBehaviour
{
    /**
     * The mouse co ordinates of the world space while pressing the object
     * screenPoint and offset 
     */
    private Vector3 screenPoint;
    /// <summary>
    /// Only offset is used during the drag.
    /// </summary>
    private Vector3 offset;

    /**
     * The Injection collider is used to detect the wound.
     * pullar is used to move upwards while the Filler is changed its scale y.
     * Wounds is the container which holds the wound objects.
     * Droper moves in once all wounds are removed.
     */
    public GameObject InjectionCollider;
    public GameObject Pullar;
    public GameObject Filler;
    public GameObject Wounds;
    public GameObject Droper;

    /**
     * check weather isDrag was activated or wounds is changing values and to restict the reaction while it completes.
     */
    private bool isDrag;
    private bool isFill;
    private bool iscollide;
    private int count;

    /**
     * OnMouseDown function is called when the mouse is pressed on the object.
     * set scale to 0.6, rotate with change in value to rotation.
     * Getting the position of where the mouse was pressed and separating the offset.
     */
    void OnMouseDown()
    {
        // While a wound is being drawn out (iscollide), presses and releases are ignored so the
        // syringe stays on it.
        if (!iscollide)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition
                                                                                                        .y, 0));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            // The scale is set directly to 0.6 rather than tweened, so the syringe shrinks at once
            // when grabbed.
            gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 0.2f);
            // Children 0 to 3 are indexed directly, so Wounds needs at least four children, each
            // with a child of its own.
            Wounds.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            Wounds.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
            Wounds.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);
            Wounds.transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(true);

        }
    }

    /**
     * OnMouseUp function is called when the mouse is released from the object.
     * Back its original position and rotation
     */
    void OnMouseUp()
    {
        if (!iscollide)
        {
            iTween.RotateTo(gameObject, new Vector3(0, 0, 80.34f), 0.2f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4f, "time", 0.3f));

        }
    }

    /**
     * MoveOut function is called when the filler scale changes to full.
     * check wehther there's any more wound is left else call complete.
     * changing the filler and pullar to default stage and back to its original position.
     */
    public void MoveOut()
    {
        // Four wounds end the step; this must match the number of wound children or the step never
        // completes.
        if (count == 4)
        {
            onComplete();
        }
        else
        {
            // The filler is emptied and the plunger raised by 0.6, undoing the 0.6 drop from the
            // draw, so each wound starts from the same syringe state.
            Filler.transform.localScale = new Vector3(1, 0, 1);
            Pullar.transform.position = new Vector3(Pullar.transform.position.x, Pullar.transform.position.y + 0.6f, 0);
            iscollide = false;
            iTween.RotateTo(gameObject, new Vector3(0, 0, 80.34f), 0.2f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4f, "time", 0.3f));
        }
        gameObject.GetComponent<AudioSource>().enabled = false;
    }

    /**
     * OnMouseDrag function is called when the mouse is pressed and draged on the object.
     * calculating the Offset and changing it lastly chaging the object position.
     * Checking the Wound colide are called and its suckes and the filler increases with the value.
     */
    void OnMouseDrag()
    {
        if (isDrag)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        for (int i = 0; i < Wounds.transform.childCount; i++)
        {
            // Wounds already shrunk to zero x scale are skipped, so each is counted once.
            if (Wounds.transform.GetChild(i).transform.localScale.x > 0)
            {
                if (InjectionCollider.GetComponent<BoxCollider>().bounds.Intersects(Wounds.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
                {
                    Wounds.transform.GetChild(i).transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                    iscollide = true;
                    isDrag = true;
                    count = count + 1;
                    // The syringe snaps 0.5 below the wound's centre for the draw.
                    gameObject.transform.position = new Vector3(Wounds.transform.GetChild(i).transform.position.x, Wounds.transform.GetChild(i).transform.position.y - 0.5f, 0);

                    iTween.MoveTo(Pullar, iTween.Hash("y", Pullar.transform.position.y - 0.6f, "time", 2f, "easetype", iTween.EaseType.linear));
                    // The 2 s filler tween is the one that calls MoveOut; the plunger and wound
                    // tweens use the same duration so that all three finish together.
                    iTween.ScaleTo(Filler, iTween.Hash("y", 1f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveOut"));
                    iTween.ScaleTo(Wounds.transform.GetChild(i).gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 2f, "easetype", iTween.EaseType.linear));
                    gameObject.GetComponent<AudioSource>().enabled = true;
                }
            }
        }
    }

    //DestroyObect is called when the injection suckes all wounds and the droper move in animation is done.
    public void DestroyObect()
    {
        Destroy(gameObject);
    }

    /**
     * Move out and remove the injection and move in the droper.
     */
    void onComplete()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // DestroyObect is called when the droper's move-in ends, so the syringe must still exist
        // then.
        iTween.MoveTo(Droper, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyObect"));
    }
}
