using UnityEngine;

/**
     * DragPinPicker script handles the interaction between pin picker and pins.
     * handles the animation of picking the pins.
     * removes the pick off the wound and moves to the tray.
     */

/*Required Box Collider for drag pin picker
  */
[RequireComponent(typeof(BoxCollider))]

public class DragPinPicker : MonoBehaviour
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
     * Injection is reference of injecion, which moves in when the operation is done.
     * pickerCollider is used to detect the pin.
     * Pins is the container of all the pins
     * PinsOnTray is the container which holds the reference of the pins.
     * PickerAfterPick is the object which triggers when the pin is picked.
     * Tray where the pick moves after picking the pin.
     */
    public GameObject Injection;
    public GameObject pickerCollider;
    public GameObject Pins;
    public GameObject PinsOnTray;
    public GameObject PickerAfterPick;
    public GameObject Tray;

    //count is to check whether 4 pins are collected.
    private int count;

    //isDone is a bool to block the interaction once the pins are collected.
    private bool isDone;

    /**
     * OnMouseDown function is called when the mouse is pressed on the object.
     * Rotates the Picker prope drapping it.
     * Tray moves slight to left.
     * Getting the position of where the mouse was pressed and separating the offset.
     */
    void OnMouseDown()
    {
        if (!isDone)
        {
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.2f));
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition
                                                                                                        .y, 0));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            // The tray slides in to x -2.15 while the tweezers are held and back to -5 on release.
            iTween.MoveTo(Tray, iTween.Hash("x", -2.15f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // Pins must have at least four children, each with a child at index 0.
            Pins.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            Pins.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
            Pins.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);
            Pins.transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    /**
     * OnMouseUp function is called when the mouse is released from the object.
     * Back its original position
     * Back its original rotation and tray is also moved back.
     */
    void OnMouseUp()
    {
        if (!isDone)
        {
            iTween.RotateTo(gameObject, iTween.Hash("z", 32f, "time", 0.2f));
            iTween.MoveTo(gameObject, new Vector3(0, -4.11f, 0), 0.2f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(Tray, iTween.Hash("x", -5f, "time", 0.5f, "easetype", iTween.EaseType.linear));

        }
    }

    /**
     * OnMouseDrag function is called when the mouse is pressed and draged on the object.
     * calculating the Offset and changing it lastly chaging the object position.
     * Checking the pins while it moved on the word space.
     * removes the pins and puts it on the tray.
     */
    void OnMouseDrag()
    {
        if (isDone)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // The loop is fixed at four and assumes Pins has four children.
        for (int i = 0; i < 4; i++)
        {
            // PickerAfterPick showing means a pin is held, so no new pin can be taken until it is
            // dropped on the tray.
            if (!PickerAfterPick.activeSelf && Pins.transform.GetChild(i).gameObject.activeSelf)
            {
                if (pickerCollider.GetComponent<BoxCollider>().bounds.Intersects(Pins.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
                {
                    Pins.transform.GetChild(i).transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                    Pins.transform.GetChild(i).gameObject.SetActive(false);
                    gameObject.GetComponent<MeshRenderer>().enabled = false;
                    PickerAfterPick.SetActive(true);
                    count = count + 1;
                }
            }
            else if (pickerCollider.GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds))
            {
                // The held pin shows as the count-th tray slot. This relies on picks and drops
                // alternating, so count never runs ahead of the slots.
                PinsOnTray.transform.GetChild(count - 1).gameObject.SetActive(true);
                gameObject.GetComponent<MeshRenderer>().enabled = true;
                PickerAfterPick.SetActive(false);
            }
        }

        // PinsOnTray must hold at least four children; completion requires the first four to be
        // active.
        if (PinsOnTray.transform.GetChild(0).gameObject.activeSelf && PinsOnTray.transform.GetChild(1).gameObject.activeSelf && PinsOnTray.transform.GetChild(2).gameObject.activeSelf && PinsOnTray.transform.GetChild(3).gameObject.activeSelf)
        {
            isDone = true;
            onComplete();
        }
    }

    //DestroyObect is trigger when complere animation is called and the prefab is removed.
    public void DestroyObect()
    {
        // The tray is destroyed with the tweezers once the syringe has arrived.
        Destroy(Tray);
        Destroy(gameObject);
    }

    //onComplete removes the pins, moves the picker and tray out and moves the injection in.
    void onComplete()
    {
        // Pins is destroyed before the exit tweens; isDone already stops drag frames from indexing
        // it.
        Destroy(Pins);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Tray, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Injection, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyObect"));
    }
}
