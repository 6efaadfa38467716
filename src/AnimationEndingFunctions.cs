/*
 * Relays parameterless public calls to the shared OperationScene, so a component on another object
 * can advance the operation without holding its own references to the scene's objects.
 */
using UnityEngine;

public class AnimationEndingFunctions : MonoBehaviour {

	public OperationScene OperationScene_Objects;

	public void disablePicker()
	{
		OperationScene_Objects.DisablePickerAndBottle();
	}
	public void CalldisableMarker()
	{
		OperationScene_Objects.DisableMarker();
	}
	public void CalldisableScalpel()
	{
		OperationScene_Objects.DisableScalpel();
	}
	public void CalldisableCutter()
	{
		OperationScene_Objects.DisableCutter();
	}
	public void CalldisableScissor()
	{
		OperationScene_Objects.DisableScissor ();
	}
	public void CalldisableTweezer()
	{
		OperationScene_Objects.DisableTweezer ();

	}
	/// <summary>
	/// needleAniPlaying stops the needle animator and hands the needle back to the drag loop with
	/// its collider on again.
	/// </summary>
	public void StopNeedleAni()
	{
		OperationScene_Objects.needleAniPlaying ();
	}
	public void CallInnerSkinApplied()
	{
		OperationScene_Objects.InnerSkinApplied ();
	}
	public void CallNeedleActive()
	{
		OperationScene_Objects.NeedleActive();
	}
}
