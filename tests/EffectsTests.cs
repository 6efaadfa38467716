/*
 * Tests that drive effect components by stepping frames through the Player and Scene helpers, then
 * check the rotations, scales, alphas, positions and renderer toggles those components produce
 * after set times. Track samples a value after each frame and keeps its extremes, so a test can
 * check how far a looping effect reaches without knowing its phase. Inactive builds a component on
 * an inactive object, so a test can set fields before the component starts. Each test calls
 * Scene.Open before it builds its objects.
 */
using System;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	/// Runs the seconds frame by frame and gives the lowest and highest value seen.
	static (float min, float max) Track(float seconds, Func<float> value)
	{
		float min = float.MaxValue, max = float.MinValue;
		// The frame count is seconds divided by Player.Step. It is rounded rather than truncated,
		// so a quotient that float error leaves just under a whole number still counts that frame.
		// Sampling happens only after each Frame, so the starting value is never included. A
		// duration shorter than half a step gives no frames and returns the initial float.MaxValue
		// and float.MinValue pair.
		for (int i = (int)Math.Round(seconds / Player.Step); i > 0; i--)
		{
			Player.Frame();
			min = Math.Min(min, value());
			max = Math.Max(max, value());
		}
		return (min, max);
	}

	static T Inactive<T>(out GameObject go, float x = 0, float y = 0) where T : Component
	{
		// The object is made inactive so that Unity does not run Awake, OnEnable or Start on the
		// added component until the caller activates it. The caller's field settings are then in
		// place when the component first runs.
		go = Scene.Make(typeof(T).Name, x, y, active: false);
		return go.Add<T>();
	}

	[Fact]
	public void LoopsRunWhileEnabled()
	{
		Scene.Open();
		tk2dSprite sprite = Scene.Make("Glow").Add<tk2dSprite>();
		sprite.gameObject.Add<FadeinOut>();
		ScaleTo pulse = Scene.Make("Tool").Add<ScaleTo>();
		// The ScaleUpDown goes into the same ScaleTo array as pulse, so ScaleUpDown must derive
		// from ScaleTo. The loop gives both the same range: 0.8 to 1.2 at speed 0.01.
		ScaleUpDown lockPulse = Inactive<ScaleUpDown>(out GameObject lockStage);
		foreach (ScaleTo s in new[] { pulse, lockPulse })
		{
			s.ScaleDown = 0.8f;
			s.ScaleUp = 1.2f;
			s.Speed = 0.01f;
		}
		lockPulse.enabled = false;
		lockStage.SetActive(true);
		GameObject swing = Scene.Make("Swing");
		swing.Add<RotationItween>();
		// One frame lets the newly active components run Start before any timing is measured.
		Player.Frame();

		// The swing tops out near 90 in the first half second and sits at 180 after one second. It
		// is back at 0 within the following second, which shows it sweeps 0 to 180 and back.
		Assert.Equal(90, Track(0.5f, () => swing.transform.eulerAngles.z).max, 1);
		Scene.Run(0.5f);
		Assert.Equal(180, swing.transform.eulerAngles.z, 1);
		Assert.Equal(0, Track(1, () => swing.transform.eulerAngles.z).min, 1);
		for (int i = 0; i < 2; i++)
		{
			// Two 1.2 second windows in a row each have to see alpha reach about 0 and pass 0.99,
			// which shows the fade keeps cycling.
			var alpha = Track(1.2f, () => sprite.color.a);
			Assert.InRange(alpha.min, -0.02f, 0.0101f);
			Assert.True(alpha.max > 0.99f);
		}
		Assert.Equal(1, lockStage.transform.localScale.y);

		lockPulse.enabled = true;
		// Over 3 seconds, both the always-enabled ScaleTo and the re-enabled ScaleUpDown must
		// reach about 0.8 and about 1.2. The tolerances cover the last frame's overshoot.
		foreach (var scale in new[] { Track(3, () => pulse.transform.localScale.y), Track(3, () => lockStage.transform.localScale.y) })
		{
			Assert.InRange(scale.min, 0.79f, 0.811f);
			Assert.InRange(scale.max, 1.2f, 1.22f);
		}
		lockPulse.enabled = false;
		// Scale x is recorded the moment the pulse is disabled. It must not change during the next
		// second, so disabling freezes the scale rather than resetting it.
		float held = lockStage.transform.localScale.x;
		Scene.Run(1);
		Assert.Equal(held, lockStage.transform.localScale.x);
		var swung = Track(2, () => swing.transform.eulerAngles.z);
		Assert.Equal(0, swung.min, 1);
		Assert.Equal(180, swung.max, 1);
		// No line in the player log may start with "Error", so an exception inside any effect
		// fails the test even if the values look right.
		Assert.DoesNotContain(Player.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void ImageChangingSwapsEveryHalfSecondUntilDisabled()
	{
		Scene.Open();
		ImageChanging scissor = Inactive<ImageChanging>(out GameObject go);
		MeshRenderer before = go.Add<MeshRenderer>();
		scissor.afterObject = Scene.Make("After");
		MeshRenderer after = scissor.afterObject.Add<MeshRenderer>();
		go.SetActive(true);
		// As soon as the object activates, the first renderer is off and the afterObject renderer
		// is on. After each 0.5 s they trade places.
		Assert.False(before.enabled);
		Assert.True(after.enabled);
		Scene.Run(0.5f);
		Assert.True(before.enabled);
		Assert.False(after.enabled);
		Scene.Run(0.5f);
		Assert.False(before.enabled);
		// After the disable, two seconds pass with the first renderer still hidden and the
		// afterObject shown, so the swapping has stopped in that state.
		scissor.enabled = false;
		Scene.Run(2);
		Assert.False(before.enabled);
		Assert.True(after.enabled);
	}

	[Fact]
	public void OneShotTweensReachTheirEnds()
	{
		Scene.Open();
		// The balloon starts at (1, -5). At 1.2 s it must be between y 0 and 16.7, and by 2.6 s it
		// must rest exactly at (1, 16.8, 0).
		GameObject balloon = Scene.Make("Balloon", 1, -5);
		balloon.Add<BaloonParticle>();
		GameObject bandage = Scene.Make("Bandage");
		// The x scale starts at 0, and the test expects BandageScript to grow it to 1 while y and
		// z keep 0.5 and 1.
		bandage.transform.localScale = new Vector3(0, 0.5f, 1);
		bandage.Add<BandageScript>();
		// The roll starts at (100, 200), and after 2.6 s it must sit exactly at (750, 50, 0).
		GameObject roll = Scene.Make("Roll", 100, 200);
		roll.Add<BandageRoll>();
		Scene.Run(1.2f);
		Assert.InRange(balloon.transform.position.y, 0, 16.7f);
		Scene.Run(1.4f);
		Assert.Equal(new Vector3(1, 16.8f, 0), balloon.transform.position);
		Assert.Equal(new Vector3(1, 0.5f, 1), bandage.transform.localScale);
		Assert.Equal(new Vector3(750, 50, 0), roll.transform.position);
	}

	/// <summary>
	/// Start (2, 3), xPos 4, yPos -1, time 1. The MoveBy flags add the values: (2+4, 3-1) = (6, 2).
	/// Freezing y keeps 3, and freezing x keeps 2. The MoveTo flags go to (4, -1), with frozen axes
	/// kept. The InLoop flags are back at (2, 3) one second later, while the others stay at the
	/// end.
	/// </summary>
	[Theory]
	[InlineData("MoveByFlag", false, false, 6, 2)]
	[InlineData("MoveByFlag", false, true, 6, 3)]
	[InlineData("MoveByFlag", true, false, 2, 2)]
	[InlineData("MoveByFlagInLoop", false, true, 6, 3)]
	[InlineData("MoveByFlagInLoop", true, false, 2, 2)]
	[InlineData("MoveToFlagInLoop", false, false, 4, -1)]
	[InlineData("MoveToFlag", false, true, 4, 3)]
	[InlineData("MoveToFlag", true, false, 2, -1)]
	public void MoveToFlagsMoveOnStart(string flag, bool freezX, bool freezY, float x, float y)
	{
		Scene.Open();
		moveTo move = Inactive<moveTo>(out GameObject go, 2, 3);
		// Reflection sets the public bool field named by flag, so each InlineData name must match
		// a public moveTo field exactly, or GetField returns null and SetValue throws.
		typeof(moveTo).GetField(flag).SetValue(move, true);
		move.freezXpos = freezX;
		move.freezYpos = freezY;
		move.xPos = 4;
		move.yPos = -1;
		move.time = 1;
		go.SetActive(true);
		// This extra frame lets moveTo start before the one second run, so the move has finished
		// when positions are checked.
		Player.Frame();
		Scene.Run(1);
		Assert.Equal(x, go.transform.position.x, 2);
		Assert.Equal(y, go.transform.position.y, 2);
		Scene.Run(1);
		bool loop = flag.EndsWith("InLoop");
		Assert.Equal(loop ? 2 : x, go.transform.position.x, 2);
		Assert.Equal(loop ? 3 : y, go.transform.position.y, 2);
	}

	[Fact]
	public void MoveToOnEnableSetsStartAndLeavesScreen()
	{
		Scene.Open();
		moveTo move = Inactive<moveTo>(out GameObject go, 7, 7);
		// The custom start (3, -2) replaces the placed (7, 7) on enable, and z reads 1. With
		// MoveToFlag, freezYpos and the default xPos, the object then ends at (0, -2, 1).
		move.setCustomStartingPosition = true;
		move.CustomXPos = 3;
		move.CustomYPos = -2;
		move.MoveToFlag = move.freezYpos = true;
		move.time = 1;
		go.SetActive(true);
		Assert.Equal(new Vector3(3, -2, 1), go.transform.localPosition);
		Scene.Run(1.1f);
		Assert.Equal(new Vector3(0, -2, 1), go.transform.position);
		// Each pass disables and re-enables moveTo, which puts it back at the custom start. It
		// then leaves the screen to x -10 when moving left, or to x 5 when moving right.
		foreach (bool right in new[] { false, true })
		{
			move.enabled = false;
			move.MoveOutOfScreen = !right;
			move.MoveOutOfScreenRight = right;
			move.enabled = true;
			Assert.Equal(new Vector3(3, -2, 1), go.transform.position);
			Scene.Run(1.1f);
			Assert.Equal(new Vector3(right ? 5 : -10, -2, 1), go.transform.position);
		}
	}

	[Fact]
	public void FadeOutAndZoomCameraGoOneWayUntilSwitched()
	{
		Scene.Open();
		tk2dSprite gel = Inactive<tk2dSprite>(out GameObject go);
		gel.color = new Color(1, 1, 1, 0);
		go.Add<FadeOut>().FadingIn = true;
		GameObject camera = Scene.Make("Camera");
		tk2dCamera zoom = camera.Add<tk2dCamera>();
		ZoomCamera zoomer = camera.Add<ZoomCamera>();
		// With the zoomer disabled and the gel inactive, one second must leave the zoom at 1.
		zoomer.enabled = false;
		Scene.Run(1);
		Assert.Equal(1, zoom.ZoomFactor);

		go.SetActive(true);
		zoomer.enabled = true;
		Scene.Run(0.5f);
		// After 0.5 s the fade-in is partway (alpha 0.8 to 0.95). By 1.5 s alpha is 1 and the zoom
		// has reached 1.5.
		Assert.InRange(gel.color.a, 0.8f, 0.95f);
		Scene.Run(1);
		Assert.Equal(1, gel.color.a);
		Assert.Equal(1.5f, zoom.ZoomFactor);

		// Changing the flags on the running components reverses both: alpha goes to 0 and the zoom
		// goes back to 1 within 1.2 s.
		go.GetComponent<FadeOut>().FadingIn = false;
		go.GetComponent<FadeOut>().FadingOut = true;
		zoomer.Zooming = Zoom.zoomOut;
		Scene.Run(1.2f);
		Assert.Equal(0, gel.color.a);
		Assert.Equal(1, zoom.ZoomFactor);
	}
}
