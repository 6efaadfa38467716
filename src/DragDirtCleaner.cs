using UnityEngine;

/*Required Box Collider for drag dirt cleaner
  */
[RequireComponent(typeof(BoxCollider))]

/**
     * DragDirtCleaner script handles the interaction between the Cleaner and the dirt on the Stethoscope.
     * It handles the wiping of the dirt and the move out once the cleaning is completed.
     */
public class DragDirtCleaner : MonoBehaviour
{
    /**
         * The mouse co ordinates of the world space while pressing the object
         * screenPoint and offset 
         */
    private Vector3 screenPoint;
    /// <summary>
    /// Only offset is read during the drag; screenPoint is stored but not used.
    /// </summary>
    private Vector3 offset;

    /**
         * Dirt is the container which holds all the dirt on the stethoscope.
         * Destroys once the cleaning is completed.
         */
    public GameObject Dirt;

    /**
         * BudAfterPick is the object which triggers when the cleaner is pressed.
         * disabled on mouse up.
         */
    public GameObject BudAfterPick;

    /**
         * It is stetho(as a reference) which moves in once the cleaning is completed.
         */
    public GameObject Picker;

    /**
         * Reference of the camera.
         */
    public GameObject MyCamera;

    /**
         * isCam is a bool.
         * when the mouse is pressed or dragging this value is set as true.
         * on mouseup or when the cleaning is completed this is set as false.
         */
    private bool isCam;

    /**
         * isZoomOut is the opposite of isCam.
         */
    private bool isZoomOut;

    /**
         * isPointer is bool was it colided with any of the dirt.
         */
    private bool isPointer;

    /**
         * isDone bool was checked when all the dirt is done so the drag is stops.
         * when the drag stops the necessary animations starts.
         */
    private bool isDone;
    /// <summary>
    /// count is declared but not used.
    /// </summary>
    int count;

    /// <summary>
    /// Presses after all dirt is wiped are ignored because isDone is set in the drag handler.
    /// </summary>
    void OnMouseDown()
    {
        if (!isDone)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition
                                                                                                         .y, 0));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            BudAfterPick.SetActive(true);
            isCam = true;
            isZoomOut = false;
            // Children 0 to 3 are indexed directly, so Dirt must hold at least four children, each
            // with its own child at index 0.
            Dirt.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            Dirt.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
            Dirt.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);
            Dirt.transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    void OnMouseUp()
    {
        if (!isDone)
        {
            gameObject.GetComponent<ScaleTo>().enabled = true;
            // The cleaner returns to (0, -3.92) on release, and the wiping sound stops until the
            // bud touches dirt again.
            iTween.MoveTo(gameObject, new Vector3(0, -3.92f, 0), 0.2f);
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            BudAfterPick.SetActive(false);
            gameObject.GetComponent<AudioSource>().enabled = false;
            isCam = false;
            isZoomOut = true;
        }
    }

    void OnMouseDrag()
    {
        if (isDone)
        {
            return;
        }
        isCam = true;
        isZoomOut = false;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        for (int i = 0; i < Dirt.transform.childCount; i++)
        {
            // Contact is tested with the bud shown while held, not with the cleaner's own
            // collider.
            if (BudAfterPick.GetComponent<BoxCollider>().bounds.Intersects(Dirt.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
            {
                isPointer = true;
                gameObject.GetComponent<AudioSource>().enabled = true;

                // Each drag frame over a spot lowers its alpha by 0.007; from 1.0 it takes about
                // 100 frames to fall to the 0.3 limit, after which the spot and its child are
                // hidden.
                if (Dirt.transform.GetChild(i).GetComponent<tk2dSprite>().color.a > 0.3)
                {
                    // The tint is reset to white on every step, so any colour other than alpha set
                    // in the editor is lost.
                    Dirt.transform.GetChild(i).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, Dirt.transform.GetChild(i).GetComponent<tk2dSprite>().color.a - 0.007f);
                }
                else
                {
                    Dirt.transform.GetChild(i).transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                    Dirt.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
                }
            }
        }
        // Completion checks only the first four children, all below 0.3 alpha. A spot faded to
        // exactly 0.3 or just above it counts as not done.
        if (Dirt.transform.GetChild(0).GetComponent<tk2dSprite>().color.a < 0.3f)
        {
            if (Dirt.transform.GetChild(1).GetComponent<tk2dSprite>().color.a < 0.3f)
            {
                if (Dirt.transform.GetChild(2).GetComponent<tk2dSprite>().color.a < 0.3f)
                {
                    if (Dirt.transform.GetChild(3).GetComponent<tk2dSprite>().color.a < 0.3f)
                    {
                        isDone = true;
                        // isDone is set before onComplete so that later drag frames return early
                        // instead of touching the destroyed Dirt.
                        onComplete();
                    }
                }
            }
        }
    }
    /**
         * DestroyObect is called once the picker move in animation is done.
         * The cleaner is destroyed.
         */
    public void DestroyObect()
    {
        Destroy(gameObject);
    }

    /**
         * onComplete function is called when entire detail is wiped off.
         * bool values for the last action performed is destroyed and other value is set as necessary.
         * dirt object is destroyed and an animation is called.
         */
    void onComplete()
    {
        isCam = false;
        isZoomOut = true;
        gameObject.GetComponent<AudioSource>().enabled = false;
        // Dirt is destroyed here, so nothing may read its children after this point.
        Destroy(Dirt);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // The cleaner is destroyed only when the stethoscope's move-in ends, so this object must
        // live until then to receive the callback.
        iTween.MoveTo(Picker, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyObect"));
    }
}
