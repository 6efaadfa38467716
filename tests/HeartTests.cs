/*
 * Tests that build the heart surgery scenes in code, wiring tool objects to a scene controller by
 * method-name strings, and then play drags and timed runs to check each stage through to the next
 * scene load. Controller opens the level, resets GameManager.Instance.ToolCounter and stores the
 * controller's object in the static S. Tool reads S as each tool's message target, so Controller
 * has to run before any Tool call in a scene builder. Cleaning and Replace build the full object
 * trees for their scenes. The tests then drive them and read progress through Counter,
 * GameObject.Find and the flags on the wired objects.
 */
using UnityEngine;
using Xunit;

public class HeartTests
{
	/// <summary>
	/// The controller object of the scene built most recently. Controller sets it and Tool and
	/// Cleaning read it. A later Controller call replaces it, so tools built earlier keep the old
	/// target.
	/// </summary>
	static GameObject S;
	static int Counter { get { return GameManager.Instance.ToolCounter; } }

	static T Controller<T>(string level) where T : MonoBehaviour
	{
		Scene.Open(level);
		GameManager.Instance.ToolCounter = 0;
		// Scene.Open runs before the counter reset, so whatever the level load does to
		// ToolCounter, each scene starts counting from 0.
		return (S = Scene.Make("Scene")).Add<T>();
	}

	static GameObject Off(string name, GameObject parent = null) { return Scene.Make(name, parent: parent, active: false); }

	/// <summary>
	/// Inactive 0.5-size collision box used as a drop target; the scene enables it when its step
	/// begins.
	/// </summary>
	static GameObject Spot(string name, float x, float y, GameObject parent = null) { return Scene.Box(name, x, y, 0.5f, parent, false); }

	static GameObject[] Trays(int n)
	{
		GameObject[] t = new GameObject[n];
		for (int i = 0; i < n; i++)
			(t[i] = Scene.Make("Tools" + i, active: i == 0)).Add<AudioSource>();
		return t;
	}

	static GameObject Tool(string name, float x, float y, GameObject parent, string click, string hit, GameObject target, bool active = true, bool heart = false)
	{
		GameObject go = Scene.Box(name, x, y, parent: parent, active: active);
		// The DragAndColide result is stored in a NewHeartDAC variable, so DragAndColide must
		// derive from NewHeartDAC. heart picks the base type itself for the new-heart tool.
		NewHeartDAC d = heart ? go.Add<NewHeartDAC>() : go.Add<DragAndColide>();
		// XPos_moveOnActive is given the tool's own x, the spot the tool returns to.
		d.XPos_moveOnActive = x;
		d.targetObject = S;
		// The click and hit strings name methods on the controller under S. A misspelt name
		// compiles but fails only when the message is sent.
		d.targetFunctionOnClick = click;
		d.targetFunction = hit;
		d.collisionObject = target;
		return go;
	}

	/// Drags the tool onto spots of a row, letting each 2.2 s burn end.
	static void Over(GameObject tool, float y, params int[] spots)
	{
		foreach (int i in spots)
		{
			// Spot i sits at x = 1.4 * i - 2.8, so spots 0 to 4 give -2.8, -1.4, 0, 1.4 and 2.8,
			// matching the targets that Cleaning and Replace lay out.
			Scene.Drag(tool, 1.4f * i - 2.8f, y);
			// Waiting 2.3 s covers the 2.2 s burn plus a margin, so the next drag does not start
			// while the tool is still busy.
			Scene.Run(2.3f);
		}
	}

	[Fact]
	public void SkinCuttingMarksOpensTheChestAndLoadsRibsCutting()
	{
		SkinCuttingScene s = Controller<SkinCuttingScene>("SkinCuttingScene");
		GameObject[] t = s.gpTools = Trays(3);
		s.MyCamera = Camera.main.gameObject.Add<tk2dCamera>();
		// The ZoomCamera is added disabled, so only the scene controller starts the zoom.
		Camera.main.gameObject.Add<ZoomCamera>().enabled = false;
		s.markerPointer = Spot("MarkerPointer", 0, 2);
		AudioSource line = (s.markerLine = Off("MarkerLine")).Add<AudioSource>();
		s.marker = Tool("Marker", 2, -3, t[0], "MarkerBtnPressed", "MarkerCollidedWithPointer", s.markerPointer);
		moveTo draw = s.marker.Add<moveTo>();
		draw.enabled = false;
		draw.MoveToFlag = true;
		draw.xPos = -1;
		draw.yPos = 2;
		draw.time = 1.1f;
		s.leftOpenerPointer = Spot("LeftPointer", -1, 0);
		s.rightOpenerPointer = Spot("RightPointer", 1, 0);
		s.leftOpener = Tool("LeftOpener", -2, -3, t[1], "LeftOpenerBtnPressed", "leftOpennerCollidedWithPointer", s.leftOpenerPointer);
		s.rightOpener = Tool("RightOpener", 2, -3, t[1], "RightOpenerBtnPressed", "RightOpennerCollidedWithPointer", s.rightOpenerPointer, false);
		s.cutComplete = Scene.Make("Cut");
		s.OpenChest = Off("OpenChest");
		s.Balloons = Off("Balloons");
		s.nextButton = Off("Next");

		// The first second of each stage lets the tray's tools reach their spots before a drag.
		Scene.Run(1);
		Scene.Drag(s.marker, 0, 2);
		Assert.True(line.isPlaying);
		Scene.Run(1.2f);
		Assert.Equal(-1, s.marker.transform.position.x, 3);
		Scene.Run(3.4f);
		Assert.False(line.isPlaying);
		// The marker line sound has stopped and the marker is off screen past x -4 once the draw
		// ends. After 0.6 s more, tray 0 hides and tray 1 appears.
		Assert.True(s.marker.transform.position.x < -4);
		Scene.Run(0.6f);
		Assert.False(t[0].activeSelf);
		Assert.True(t[1].activeSelf);

		Scene.Run(1);
		Scene.Drag(s.leftOpener, -1, 0);
		// The left opener's local x is -1.25, not the pointer's -1, which shows the scene places
		// it at a fixed offset after the drop.
		Assert.Equal(-1.25f, s.leftOpener.transform.localPosition.x, 3);
		Scene.Run(1);
		Scene.Drag(s.rightOpener, 1, 0);
		Scene.Run(3.1f);
		// Once both openers land, the camera zooms to 1.5, the cut is swapped for the open chest,
		// and the openers move out to -1.91 and 2.08. About four seconds later the zoom is back at
		// 1 and the balloons and next button show.
		Assert.Equal(1.5f, s.MyCamera.ZoomFactor, 3);
		Assert.False(s.cutComplete.activeSelf);
		Assert.True(s.OpenChest.activeSelf);
		Scene.Run(1);
		Assert.Equal(-1.91f, s.leftOpener.transform.position.x, 3);
		Assert.Equal(2.08f, s.rightOpener.transform.position.x, 3);
		Scene.Run(3);
		Assert.Equal(1, s.MyCamera.ZoomFactor, 3);
		Assert.True(s.Balloons.activeSelf);
		Assert.True(s.nextButton.activeSelf);

		s.NextScene();
		// The counter reads 0 after NextScene, and the level is RibsCuttingScene.
		Assert.Equal(0, Counter);
		Assert.Equal("RibsCuttingScene", Player.Level);
	}

	static HeartCleaning Cleaning()
	{
		HeartCleaning h = Controller<HeartCleaning>("HeartCleaning");
		// Five trays, one per stage: laser, cream, picker and gel, wipe, and wound cream.
		GameObject[] t = h.gpTools = Trays(5);
		h.Pointers = Off("Pointers");
		h.lazerFire = Off("LazerFire");
		(h.lazerDot = Scene.Make("LazerDot")).Add<AudioSource>();
		h.lazerDot.Add<MeshRenderer>();
		h.Drop = Off("Drop");
		GameObject[] spots = new GameObject[5], bumps = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			spots[i] = Scene.Box("Spot" + i, 1.4f * i - 2.8f, 1, 0.5f, h.Pointers);
			(bumps[i] = Scene.Make("Bump" + i, 1.4f * i - 2.8f, 1)).Add<ScaleUpDown>().enabled = false;
			Scene.Make("Burn", parent: bumps[i]).Add<ScaleUpDown>().enabled = false;
			Off("Cream", bumps[i]);
		}
		MonoBehaviour[] tools = { Scene.Box("Laser", 0, -4.9f, parent: t[0]).Add<LazerDMC>(), Scene.Box("Cream", 0, -4.9f, parent: t[1]).Add<CreamDMC>() };
		// LazerDMC and CreamDMC are used through dynamic because no shared type with these fields
		// is shown. Binding happens at run time, so a wrong field name fails only when the test
		// runs.
		foreach (dynamic d in tools)
		{
			d.HeartCleaning_Objects = h;
			d.targetObject = S;
			// The is-check picks the click handler for each tool type.
			d.targetFunctionOnClick = d is LazerDMC ? "LazerBtnPressed" : "CreamBtnPressed";
			d.collidingObject = d.gameObject;
			d.collisionObjects = spots;
			d.Bumps = bumps;
			// A disabled moveTo on each tool lets the scene move it out of view when its stage
			// ends.
			d.gameObject.AddComponent<moveTo>().enabled = false;
		}

		h.cap = Scene.Make("Cap", parent: t[2]);
		(h.cotton = Scene.Box("Cotton", -1, -1, parent: t[2])).Add<ScaleUpDown>().enabled = false;
		(h.gelBottle = Scene.Box("GelBottle", 1.5f, -1, parent: t[2])).Add<moveTo>();
		h.pointer = Spot("Pointer", 0, 1.5f);
		h.picker = Tool("Picker", -1, -4, t[2], "DragPickerBtnPressed", "pickerCollidedWithCotton", h.cotton);
		// The picker's collider starts off. CapPressed is what lets it be dragged.
		h.picker.GetComponent<BoxCollider>().enabled = false;
		h.picker.Add<ScaleUpDown>().enabled = false;
		h.picker.Add<tk2dSprite>();
		h.picker.Add<Animator>().enabled = false;
		// The inactive PickerDrag reuses DragPickerBtnPressed as its click handler but reports
		// cottonIsColliding when it reaches the pointer at (0, 1.5).
		h.pickerDrag = Tool("PickerDrag", -1, -4, t[2], "DragPickerBtnPressed", "cottonIsColliding", h.pointer, false);
		h.pickerDrag.Add<Animator>().enabled = false;
		h.picker.Add<CleaningAniMethods>().HeartCleaning_Objects = h;
		h.pickerDrag.Add<CleaningAniMethods>().HeartCleaning_Objects = h;
		h.Dirt = Scene.Make("Dirt", 0, 1.5f);
		h.Dirt.Add<tk2dSprite>();
		FadeOut fade = h.Dirt.Add<FadeOut>();
		// FadingOut is set but the component stays disabled, so the dirt fades to alpha 0 only
		// when the cleaning step enables it.
		fade.FadingOut = true;
		fade.enabled = false;

		Dragforspan wipe = Scene.Box("Wipe", 0, -4.1026f, parent: t[3]).Add<Dragforspan>();
		wipe.HeartCleaning_Objects = h;
		wipe.gameObject.Add<ScaleUpDown>();
		wipe.gameObject.Add<MeshRenderer>();
		// Inactive child of the wipe at the same spot. It is found by its place in the wipe's
		// hierarchy, not through a field.
		Scene.Box("WipeTip", 0, -4.1026f, parent: wipe.gameObject, active: false);
		(wipe.CottonEffect = Scene.Box("CottonEffect", 0, 1.5f)).Add<tk2dSprite>();
		wipe.pointer = Off("WipePointer");

		h.woundPointer = Spot("WoundPointer", 1, 0);
		h.WoundCreamTube = Tool("WoundCream", 2, -4, t[4], "WoundCreamBtnPressed", "WoundCreamIsColliding", h.woundPointer);
		Off("CreamDrop", h.WoundCreamTube);
		moveTo tube = h.WoundCreamTube.Add<moveTo>();
		tube.MoveOutOfScreen = true;
		tube.enabled = false;
		h.creamOnWound = Off("CreamOnWound");
		(h.wound = Scene.Make("Wound")).Add<ScaleUpDown>().enabled = false;
		h.Balloons = Off("Balloons");
		h.nextButton = Off("Next");
		return h;
	}

	[Fact]
	public void HeartCleaningBurnsCreamsCleansAndLoadsHeartReplace()
	{
		HeartCleaning h = Cleaning();
		Scene.Run(1);
		// Find returns the first Burn it meets, so this checks that at least that bump's burn
		// pulse is on. Three more seconds then move the counter to 1.
		Over(GameObject.Find("Laser"), 1, 0, 1, 2, 3, 4);
		Assert.True(GameObject.Find("Burn").GetComponent<ScaleUpDown>().enabled);
		Scene.Run(3);
		Assert.Equal(1, Counter);

		Over(GameObject.Find("Cream"), 1, 0, 1, 2, 3, 4);
		// Bump4 is the last spot reached, so its pulse being on shows the cream ran through to the
		// end. The counter then reaches 2.
		Assert.True(GameObject.Find("Bump4").GetComponent<ScaleUpDown>().enabled);
		Scene.Run(3);
		Assert.Equal(2, Counter);

		h.CapPressed();
		Scene.Drag(h.picker, -1, -1);
		Assert.False(h.cotton.activeSelf);
		// Touching the cotton hides it and changes the picker sprite to picker2. Touching the gel
		// bottle then starts the Animator.
		Assert.Equal("picker2", h.picker.GetComponent<tk2dSprite>().SpriteName);
		Scene.Drag(h.picker, 1.5f, -1);
		Assert.True(h.picker.GetComponent<Animator>().enabled);
		// The test calls CleaningAniMethods directly, in the order the picker sequence expects:
		// change the cotton image, return to the tray, and after the drag, show the next tool.
		h.picker.GetComponent<CleaningAniMethods>().changeCottonImage();
		Assert.Equal("picker3", h.picker.GetComponent<tk2dSprite>().SpriteName);
		h.picker.GetComponent<CleaningAniMethods>().PickerIsInTray();
		Scene.Run(1);
		// Once the picker is in the tray, the gel bottle leaves the screen past x -9 within a
		// second.
		Assert.True(h.gelBottle.transform.position.x < -9);
		Scene.Drag(h.pickerDrag, 0, 1.5f);
		Scene.Run(0.6f);
		Assert.Equal(0, h.Dirt.GetComponent<tk2dSprite>().color.a);
		h.pickerDrag.GetComponent<CleaningAniMethods>().ShowNextTool();
		Scene.Run(1);

		GameObject wipe = GameObject.Find("Wipe");
		Scene.Drag(wipe, 0, 1.5f, release: false);
		// 220 moves alternate the pointer between x 0 and 0.3 at y 1.5, rubbing the wipe over the
		// cotton effect until its alpha falls to 0.
		for (int i = 0; i < 220; i++)
			Player.Move(Scene.Screen(new Vector3(i % 2 * 0.3f, 1.5f)));
		Player.Release();
		Scene.Run(0.6f);
		Assert.True(GameObject.Find("CottonEffect").GetComponent<tk2dSprite>().color.a <= 0);
		// Unity's == reports a destroyed object as null, so this shows the wipe destroyed itself.
		// The counter has reached 4.
		Assert.True(wipe == null);
		Assert.Equal(4, Counter);

		Scene.Run(1);
		Scene.Drag(h.WoundCreamTube, 1, 0);
		Assert.True(h.creamOnWound.activeSelf);
		Scene.Run(1.6f);
		// The wound starts pulsing 1.6 s after the cream lands, and the next button is still
		// hidden then. One more second shows the balloons and the button.
		Assert.True(h.wound.GetComponent<ScaleUpDown>().enabled);
		Assert.False(h.nextButton.activeSelf);
		Scene.Run(1);
		Assert.True(h.Balloons.activeSelf);
		Assert.True(h.nextButton.activeSelf);
		h.NextScene();
		Assert.Equal("HeartReplaceScene", Player.Level);
	}

	[Fact]
	public void PickerTakesTheGelBottleOnlyAfterTheCotton()
	{
		HeartCleaning h = Cleaning();
		// Two calls move the scene straight to the picker tray without playing the laser and cream
		// stages.
		h.callShowNextTool();
		h.callShowNextTool();
		Scene.Run(1);
		h.CapPressed();
		Scene.Drag(h.picker, 1.5f, -1);
		// Dragging onto the gel bottle before the cotton leaves the Animator off. The same drag
		// after the cotton turns it on, so the order cotton then gel is required.
		Assert.False(h.picker.GetComponent<Animator>().enabled);
		Scene.Drag(h.picker, -1, -1);
		Scene.Drag(h.picker, 1.5f, -1);
		Assert.True(h.picker.GetComponent<Animator>().enabled);
	}

	static HeartReplaceScene Replace()
	{
		HeartReplaceScene r = Controller<HeartReplaceScene>("HeartReplaceScene");
		GameObject[] t = r.gpTools = Trays(4), c = new GameObject[6], v = new GameObject[3];
		string[] n = { "Green", "Purple", "Brown" };
		for (int i = 0; i < 3; i++)
		{
			(c[i] = Spot(n[i] + "CPointer", 1.4f * i - 1.4f, 0)).Add<MeshRenderer>();
			Off("Placed", c[i]);
			c[i + 3] = Tool(n[i] + "Clamp", 1.4f * i - 1.4f, -3.5f, t[0], n[i] + "ClampBtnPressed", n[i].ToLower() + "ClampCollidedWithPointer", c[i], i == 0);
		}
		r.greenCPointer = c[0];
		r.purpleCPointer = c[1];
		r.brownCPointer = c[2];
		r.greenClamp = c[3];
		r.purpleClamp = c[4];
		r.brownClamp = c[5];
		r.Heart = Scene.Make("Heart");
		r.Heart.Add<tk2dSprite>();
		r.Heart.Add<Animator>().enabled = false;
		r.heartInTray = Off("HeartInTray");
		r.tray = Scene.Make("Tray", 0, -4.12f);
		r.VeinPointers = Off("VeinPointers");
		for (int i = 0; i < 3; i++)
			v[i] = Scene.Box("VPointer" + i, 1.4f * i - 2.8f, 1.5f, 0.5f, r.VeinPointers);
		r.greenVPointer = v[0];
		// The order is green, brown, purple, unlike the clamp order green, purple, brown.
		r.brownVPointer = v[1];
		r.purpleVPointer = v[2];

		ScissorDMC s = (r.Scissor = Scene.Box("Scissor", 2, -4, parent: t[1])).Add<ScissorDMC>();
		s.HeartReplaceScene_Objects = r;
		s.XPos_moveOnActive = 2;
		s.targetObject = S;
		s.targetFunctionOnClick = "ScissorBtnPressed";
		s.collidingObject = r.Scissor;
		// The scissor's targets are the vein pointers. ScissorDMC counts each one once.
		s.collisionObjects = v;
		r.Scissor.Add<MeshRenderer>();
		r.Scissor.Add<moveTo>().enabled = false;
		ImageChanging swap = r.Scissor.Add<ImageChanging>();
		swap.enabled = false;
		(swap.afterObject = Scene.Make("OpenScissor", parent: r.Scissor)).Add<MeshRenderer>().enabled = false;

		r.kidneyPointer = Spot("HeartPointer", 0, 2.5f);
		// The last flag set to true makes this a plain NewHeartDAC rather than DragAndColide. It
		// starts inactive in tray 2, with the HeartPointer box at (0, 2.5) as its target.
		r.newHeart = Tool("NewHeart", 2, -3, t[2], "NewHeartBtnPressed", "NewHeartCollidedWithPointer", r.kidneyPointer, false, true);
		r.newHeart.Add<ScaleUpDown>();
		(r.IceBox = Scene.Make("IceBox", 2, -3, t[2])).Add<moveTo>();
		r.leftJoint = Tool("LeftJoint", -2.8f, -3.5f, t[3], "leftJointBtnPressed", "LeftJointCollidedWithPointer", v[0]);
		r.middleJoint = Tool("MiddleJoint", -1.4f, -3.5f, t[3], "middleJointBtnPressed", "MiddleJointCollidedWithPointer", v[1]);
		r.rightJoint = Tool("RightJoint", 0, -3.5f, t[3], "rightJointBtnPressed", "RightJointCollidedWithPointer", v[2]);
		r.Balloons = Off("Balloons");
		r.nextButton = Off("Next");
		return r;
	}

	[Fact]
	public void HeartReplaceClampsCutsPlacesJoinsAndStoresProgress()
	{
		HeartReplaceScene r = Replace();
		Scene.Run(1);
		for (int i = 0; i < 3; i++)
		{
			Scene.Drag(new[] { r.greenClamp, r.purpleClamp, r.brownClamp }[i], 1.4f * i - 1.4f, 0);
			Scene.Run(1);
		}
		// The brown clamp was dropped last, so its Placed child being shown means all three clamps
		// ran, and tray 1 with the scissor is now open.
		Assert.True(r.brownCPointer.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(r.gpTools[1].activeSelf);

		Over(r.Scissor, 1.5f, 0, 1, 2);
		// After all three cuts, the old heart's sorting order is 11 and the heart-in-tray is
		// shown. The tray drops below -4.5, the heart is hidden, and the tray comes back to -4.12
		// with the new heart.
		Assert.Equal(11, r.Heart.GetComponent<tk2dSprite>().SortingOrder);
		Assert.True(r.heartInTray.activeSelf);
		Scene.Run(1.2f);
		Assert.True(r.tray.transform.position.y < -4.5f);
		Scene.Run(1);
		Assert.False(r.heartInTray.activeSelf);
		Scene.Run(1.6f);
		Assert.Equal(-4.12f, r.tray.transform.position.y, 3);
		Assert.True(r.newHeart.activeSelf);

		Scene.Run(1);
		Scene.Drag(r.newHeart, 0, 2.5f);
		Scene.Run(.5f);
		// Half a second after the new heart is placed, the ice box has moved left past x 0. The
		// counter reaches 3 a little later.
		Assert.True(r.IceBox.transform.position.x < 0);
		Scene.Run(.6f);
		Assert.Equal(3, Counter);

		Scene.Run(1);
		Scene.Drag(r.leftJoint, -2.8f, 1.5f);
		Scene.Drag(r.middleJoint, -1.4f, 1.5f);
		// Two of the three joints are not enough. Only the third shows the balloons and the next
		// button.
		Assert.False(r.nextButton.activeSelf);
		Scene.Drag(r.rightJoint, 0, 1.5f);
		Assert.True(r.Balloons.activeSelf);
		Assert.True(r.nextButton.activeSelf);
		GameManager.Instance.StageSelected = 3;
		r.NextScene();
		// NextScene saves the selected stage 3 and loads RibsJoiningScene.
		Assert.Equal(3, GameManager.Instance.SaveplayerPrefs);
		Assert.Equal("RibsJoiningScene", Player.Level);
	}

	[Fact]
	public void DmcToolsCountEachTargetOnce()
	{
		Cleaning();
		Scene.Run(1);
		GameObject laser = GameObject.Find("Laser");
		// Spot 0 is dragged over a second time, yet the counter stays 0, so a repeated target does
		// not count. Only the fifth distinct spot, 4, brings it to 1.
		Over(laser, 1, 0, 1, 2, 3, 0);
		Scene.Run(2);
		Assert.Equal(0, Counter);
		Over(laser, 1, 4);
		Scene.Run(2);
		Assert.Equal(1, Counter);

		// Replace opens a fresh level and resets the counter. callShowNextTool skips straight to
		// the scissor tray.
		HeartReplaceScene r = Replace();
		r.callShowNextTool();
		Scene.Run(1);
		// Cutting vein 0 twice and then vein 1 leaves the heart Animator off. Adding vein 2 makes
		// three distinct cuts and starts it.
		Over(r.Scissor, 1.5f, 0, 0, 1);
		Assert.False(r.Heart.GetComponent<Animator>().enabled);
		Over(r.Scissor, 1.5f, 2);
		Assert.True(r.Heart.GetComponent<Animator>().enabled);
	}
}
