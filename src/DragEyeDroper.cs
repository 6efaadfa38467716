using UnityEngine;

/**
     * DragEyeDroper script handles the interaction between Eye Droper the the removal of redeye.
     * handles the animation of droping the drop 
     */

/*Required Box Collider for drag Eye Droper
  */
[RequireComponent(typeof(BoxCollider))]

public class DragEyeDroper : MonoBehaviour
{
    /**
     * DropsParticle is the particle system which creates the droplets.
     * Wound is the container which contains the red eye.
     * Magnifier moves in once the red eyes are removed.
     */
    public GameObject DropsParticle;
    public GameObject Wound;
    public GameObject Magnifier;

    /**
     * The mouse co ordinates of the world space while pressing the object
     * screenPoint and offset 
     */
    private Vector3 screenPoint;
    /// <summary>
    /// As in the other tools, only offset is read while dragging.
    /// </summary>
    private Vector3 offset;

    /**
     * Dirt is the particular red eye collider which is removed.
     */
    private GameObject Dirt;

    /**
     * The sevral bool values which checks if its clicked, Drag lasts and it has collided with the red eye.
     */
    private bool isDrag;
    private bool isCollide;
    private bool isDone;

    /**
     * count is used to count the number of droplets, so we know if all the red eyes are removed.
     */
    int count;

    /**
     * OnMouseDown function is called when the mouse is pressed on the object.
     * Rotates the Eye Droper drapping it.
     * Getting the position of where the mouse was pressed and separating the offset.
     */
    void OnMouseDown()
    {
        // While a drop is fading (isCollide), presses and releases are ignored, so the dropper
        // stays above the eye.
        if (!isCollide)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition
                                                                                                        .y, 0));
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.3f));
            gameObject.GetComponent<ScaleTo>().enabled = false;
        }
    }

    /**
     * OnMouseUp function is called when the mouse is released from the object.
     * Backs its original position.
     */
    void OnMouseUp()
    {
        if (!isCollide)
        {
            // -42.85 is the dropper's resting tilt; the same value is restored in Update after a
            // drop.
            iTween.RotateTo(gameObject, iTween.Hash("z", -42.85f, "time", 0.3f));
            iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4f, "time", 0.3f));
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f));
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }

    //FadingRedEye starts the fading of the red eye.
    public void FadingRedEye()
    {
        // Only Update reads isDone, so calling this starts fading whichever eye Dirt refers to; if
        // nothing has been hit yet, Dirt is null.
        isDone = true;
    }

    /**
     * OnMouseDrag function is called when the mouse is pressed and draged on the object.
     * calculating the Offset and changing it lastly chaging the object position.
     * Checking the red eye while it moved on the word space.
     */
    void OnMouseDrag()
    {
        // isDrag stops the drag after the first hit, so one press can treat only one eye.
        if (isDrag)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        for (int i = 0; i < Wound.transform.childCount; i++)
        {
            // Eyes faded to zero alpha are skipped, so each eye counts at most once.
            if (Wound.transform.GetChild(i).GetComponent<tk2dSprite>().color.a > 0)
            {
                if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Wound.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
                {
                    isDrag = true;
                    isCollide = true;
                    // The dropper is snapped 0.8 right of and 2 above the eye so that the drop
                    // particles fall onto it.
                    gameObject.transform.position = new Vector3(Wound.transform.GetChild(i).transform.position.x + 0.8f, Wound.transform.GetChild(i).transform.position.y + 2f, 0);
                    DropsParticle.SetActive(true);
                    // count decides the outcome in Update: on the first eye the dropper resets,
                    // and on any later eye the step completes.
                    count = count + 1;
                    gameObject.GetComponent<AudioSource>().enabled = true;
                    Dirt = Wound.transform.GetChild(i).gameObject;
                    isDone = true;
                }
            }
        }
    }

    /**
         * Update is called once per frame
         * fading the red eye collider until the alpha value reaches 0 then make necessary changes
         */
    void Update()
    {
        if (isDone)
        {
            if (Dirt.GetComponent<tk2dSprite>().color.a > 0)
            {
                // Alpha drops by 0.005 per frame, about 200 frames from 1.0 to 0, so the fade
                // speed depends on the frame rate.
                Dirt.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, Dirt.GetComponent<tk2dSprite>().color.a - 0.005f);
            }
            else
            {
                gameObject.GetComponent<AudioSource>().enabled = false;
                // Only two eye treatments are supported; the second one ends the step whatever the
                // number of children in Wound.
                if (count == 1)
                {
                    isDone = false;
                    isCollide = false;
                    DropsParticle.SetActive(false);
                    iTween.RotateTo(gameObject, iTween.Hash("z", -42.85f, "time", 0.3f));
                    iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4f, "time", 0.3f));
                    iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f));
                    gameObject.GetComponent<ScaleTo>().enabled = true;
                }
                else
                {
                    isDone = false;
                    onComplete();
                }
            }
        }
    }

    //DestroyObect is trigger when complere animation(after drop is removed) is called and the prefab is removed.
    public void DestroyObect()
    {
        Destroy(gameObject);
    }

    //onComplete is called when all red eye is removed
    void onComplete()
    {
        iTween.MoveTo(Magnifier, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // DestroyObect is called on this object when its own exit move ends.
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyObect"));
    }
}
