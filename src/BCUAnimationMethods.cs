/*
 * Animation-event callbacks that act on the BoneCheckUpScene assigned in the inspector. They show
 * the gel, swap the picker sprite, fade the gel out, play a tool sound, advance the tool sequence,
 * or reveal the balloons and next button.
 */
using UnityEngine;

public class BCUAnimationMethods : MonoBehaviour {

	public BoneCheckUpScene CheckUpScene_Objects;

	void Start () {
	
	}

	public void  cottonIsColliding()
	{
		CheckUpScene_Objects.gel.SetActive (true);
	}
	public void changeCottonImage()
	{
		CheckUpScene_Objects.picker.GetComponent<tk2dSprite>().SetSprite ("picker3");
	}

	public void StopRubSound()
	{
		
		CheckUpScene_Objects.gel.GetComponent<FadeOut>().FadingIn = false;
		CheckUpScene_Objects.gel.GetComponent<FadeOut>().FadingOut = true;
	}
	public void MoveBackTeeth()
	{
		// Index 2 must exist in gpTools and carry an AudioSource.
		CheckUpScene_Objects.gpTools [2].GetComponent<AudioSource>().Play();
	}
	public void ShowSkinLayerAfterCut()
	{
	}
	public void  ShowDrillHole()
	{
	}
	public void ShowNextTool()
	{
		CheckUpScene_Objects.callShowNextTool();
	}
	public void ShowNextBtn()
	{
		CheckUpScene_Objects.Balloons.SetActive (true);
		CheckUpScene_Objects.nextButton.SetActive (true);
	}
}
