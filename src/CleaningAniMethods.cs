/*
 * Animation-event callbacks for the HeartCleaning scene. They change the picker sprite, swap the
 * animated picker for its draggable copy, send the gel bottle away, advance the tool, or show the
 * finish buttons.
 */
using UnityEngine;

public class CleaningAniMethods : MonoBehaviour {

	public HeartCleaning HeartCleaning_Objects;

	void Start () {
	
	}

	public void  changeCottonImage()
	{
		HeartCleaning_Objects.picker.GetComponent<tk2dSprite>().SetSprite ("picker3");
		// Stops the bottle's moveTo so it holds still while the picker sprite changes.
		HeartCleaning_Objects.gelBottle.GetComponent<moveTo>().enabled = false;
	}
	public void PickerIsInTray()
	{
		HeartCleaning_Objects.picker.SetActive (false);
		HeartCleaning_Objects.pickerDrag.SetActive (true);
		// Sets the off-screen flag before re-enabling moveTo, so the bottle leaves rather than
		// returning.
		HeartCleaning_Objects.gelBottle.GetComponent<moveTo>().MoveOutOfScreen = true ;
		HeartCleaning_Objects.gelBottle.GetComponent<moveTo>().enabled = true ;
	}
	public void ShowNextTool()
	{
		HeartCleaning_Objects.callShowNextTool();
	}
	public void ShowNextBtn()
	{
		HeartCleaning_Objects.Balloons.SetActive (true);
		HeartCleaning_Objects.nextButton.SetActive (true);
	}
}
