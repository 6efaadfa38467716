using UnityEngine;

/**
     * StethoScript handles the interaction between the stethoscope and the heart, as well as animations and state changes
     */

public class StethoScript : MonoBehaviour
{
    //These are the varaibles declares
    /**
         * BPMachine is the object which will appear after the animation is done.
         * It is set to false while the activity is going on.
         */
    public GameObject BPMachine;

    /**
         * StethoMachine holds the stetho and heart object.
         * Once the animation starts the object will animate right to 2 then heart will animate.
         */
    public GameObject StethoMachine;

    /**
         * StethoPoint is the assist point on the body where the stetho has to be placed.
         */
    public GameObject StethoPoint;

    /**
         * ScreenPoint stores the value of the screen where the mouse down is called.
         */
    private Vector3 ScreenPoint;

    /**
         * Offset stores where the mouse was clicked with removing the offset values.
         */
    private Vector3 Offset;

    /**
         * isDone is bool was it completed.
         */
    private bool IsDone;

    /**
         * isDragging is a bool was the drag called, to restrict the drag throsholding.
         */
    private bool isDragging;

    /**
    * Use this for initialization
    */
    void Start()
    {
    }

    /**
         * Update is called once per frame
         */
    void Update()
    {
    }

    /**
         * OnMouseDown function is called when the mouse is pressed on the object.
         * Disable the ScaleTo script, to disable the scale on the object.
         * Enlarging the object stetho scope.
         * Showing the assit point on the body.
         * Getting the position of where the mouse was pressed and separating the offset.
         */
    void OnMouseDown()
    {
        // Every press handler is gated on IsDone, so once the heart step has started the
        // stethoscope ignores further presses and releases.
        if (!IsDone)
        {
            // The idle ScaleTo component is switched off first so it does not fight the iTween
            // scale to 1 while the stethoscope is held.
            gameObject.GetComponent<ScaleTo>().enabled = false;
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            StethoPoint.SetActive(true);
            // The assist point is placed at a fixed world position each press, so moving it in the
            // scene has no effect; change this value instead.
            StethoPoint.transform.position = new Vector3(0.8f, -0.12f, 0);
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // The offset keeps the grab point under the cursor; for example, grabbing 0.3 units
            // right of the centre keeps the centre 0.3 units left of the cursor while dragging.
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition
                                                                                                        .y, 0));
        }
    }

    /**
         * OnMouseUp function is called when the mouse is released from the object.
         * Enable the ScaleTo script.
         * Hiding the assit point on the body.
         * Reducing the object stetho scope.
         * Moving down to its original position
         */
    void OnMouseUp()
    {
        if (!IsDone)
        {
            gameObject.GetComponent<ScaleTo>().enabled = true;
            StethoPoint.SetActive(false);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // The stethoscope returns to (0, -4.39) on release; the scale and move tweens run
            // together.
            iTween.MoveTo(gameObject, new Vector3(0, -4.39f, 0), 0.2f);
        }
    }

    /**
         * OnMouseDrag function is called when the mouse is pressed and draged on the object.
         * calculating the Offset and changing it lastly chaging the object position.
         * Checking the stetho scope while it moved on the point position.
         */
    void OnMouseDrag()
    {
        // isDragging is set once the point is reached, so after that further drag frames neither
        // move the tool nor retrigger the sequence.
        if (isDragging)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
        transform.position = curPosition;

        // Both objects need a BoxCollider; the GetComponent calls throw if either is missing.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(StethoPoint.GetComponent<BoxCollider>().bounds))
        {
            IsDone = true;
            isDragging = true;
            iTween.MoveTo(StethoMachine, iTween.Hash("x", 2f, "time", 0.8f, "easetype", iTween.EaseType.linear));
            // The stethoscope snaps onto the chest while the machine slides in, and the heart
            // starts 0.8 s later, when the 0.8 s move has ended.
            gameObject.transform.position = new Vector3(0.76f, -0.78f, 0);
            StethoPoint.SetActive(false);
            Invoke("ScaleHeart", 0.8f);
        }
    }

    /**
        *ScaleHeart is a function which animates the heart to beat for 5 seconds.
        *The animation is ping pong in iTween.
        */
    public void ScaleHeart()
    {
        // Child 0 of StethoMachine is taken to be the heart, which carries the AudioSource;
        // reordering the children breaks this.
        StethoMachine.transform.GetChild(0).gameObject.GetComponent<AudioSource>().enabled = true;
        iTween.ScaleTo(StethoMachine.transform.GetChild(0).gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        // The pingPong loop never ends on its own, so the heart beats for these 5 seconds until
        // OnComplete moves the machine away.
        Invoke("OnComplete", 5f);
    }

    /*After the heart has been beating, the stetho and heart move away, onDone is called and the BPmachine moves in.
          */
    public void OnComplete()
    {
        StethoMachine.transform.GetChild(0).gameObject.GetComponent<AudioSource>().enabled = false;
        iTween.MoveTo(StethoMachine, iTween.Hash("x", 5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("x", -5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
        // onDone runs 1 s later, after the 0.8 s exit tweens have finished, so the object is not
        // hidden in mid-move.
        Invoke("onDone", 1f);
        iTween.MoveTo(BPMachine, iTween.Hash("x", 0f, "time", 0.8f, "easetype", iTween.EaseType.linear));
    }

    /**
         * onDone function is called after the animation is completed.
         * the position is changed to left and the object is deactivated.
         */
    public void onDone()
    {
        gameObject.transform.position = new Vector3(-8, -2.6f, 0);
        gameObject.SetActive(false);
    }
}
