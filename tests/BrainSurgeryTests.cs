/*
 * Plays the brain-surgery scenes through in order: operation preparation, head shaving, the
 * operation and the bandage. Each scene's objects are built in code, pressed and dragged through
 * Player, advanced in time with Scene.Run, and its button and event methods are called by hand.
 * Open must come first in every build, since Ui, Box and Fill all hang objects on the canvas it
 * makes. Each Build method wires the scene's component with boxes at fixed world points, then lets
 * Fill give every other GameObject field a plain inactive object. Assertions check which objects
 * are active, which sounds play and which level Player last loaded.
 */
using System;
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BrainSurgeryTests
{
	/// <summary>
	/// Replaced by every Open; Ui parents to it by default and Fill assigns it to every Canvas
	/// field, so a build that skips Open works on the previous canvas, or on null before any Open.
	/// </summary>
	static Canvas canvas;

	static void Open(string level)
	{
		Scene.Open(level);
		canvas = new GameObject("Canvas", typeof(Canvas)).GetComponent<Canvas>();
		canvas.worldCamera = Camera.main;
	}

	/// An object on the canvas with its Animator off until a step starts it.
	static GameObject Ui(string name, bool active = false, float x = 0, float y = 0, GameObject parent = null)
	{
		GameObject go = Scene.Make(name, x, y, parent ?? canvas.gameObject, active);
		// Kept disabled so a test can tell when a step turns an animation on, as the bandage test
		// does by asserting enabled afterwards.
		go.Add<Animator>().enabled = false;
		return go;
	}

	static GameObject Box(string name, float x, float y, bool active = true, float size = .4f, GameObject parent = null)
	{
		GameObject go = Ui(name, active, x, y, parent);
		go.Add<BoxCollider2D>().size = new Vector2(size, size);
		return go;
	}

	/// Gives the canvas and a plain inactive object named after it to every unset field, as the Inspector holds them.
	static T Fill<T>(T s)
	{
		// Only public fields are seen. Canvas fields are always overwritten, GameObject fields
		// only while still null, so objects wired earlier in a build are kept; DragSprite stays
		// null so tests can check whether a press set it.
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType == typeof(Canvas))
				f.SetValue(s, canvas);
			else if (f.FieldType == typeof(GameObject) && f.GetValue(s) == null && f.Name != "DragSprite")
				f.SetValue(s, Ui(f.Name));
		return s;
	}

	/// Presses on the tool (its button's pointer-down calls pressed) and moves, held, through the world points.
	static void Path(GameObject tool, Action pressed, params float[] xy)
	{
		Vector3 p = tool.transform.position;
		// The press lands on the tool's own screen point, and the handler runs after it, while the
		// pointer is still down.
		Player.Press(Scene.Screen(p));
		pressed?.Invoke();
		for (int i = 0; i < xy.Length; i += 2)
		{
			Vector3 d = new Vector3(xy[i], xy[i + 1], p.z) - p;
			// About ten moves per world unit and at least one: a segment from (-2, -4) to (-1, 1)
			// is 5.099 long, giving (int)50.99 + 1 = 51 moves, the last exactly on the target
			// point.
			int n = (int)(Math.Sqrt(d.x * d.x + d.y * d.y) * 10) + 1;
			for (int k = 1; k <= n; k++)
				Player.Move(Scene.Screen(p + d * ((float)k / n)));
			// Each pair starts where the last one ended; nothing here releases the pointer, so
			// callers release it themselves or through Drop.
			p += d;
		}
	}

	static void Drop(GameObject tool, Action pressed, GameObject target)
	{
		// Only the target's x and y are used; the tool's z is kept.
		Path(tool, pressed, target.transform.position.x, target.transform.position.y);
		Player.Release();
	}

	static OperationPreparation BuildPreparation()
	{
		Open("OperationPreparation");
		OperationPreparation op = Scene.Make("OperationPreparation").Add<OperationPreparation>();
		op.stethoWireLeft = Box("stethoLeft", -2, -4);
		op.stethoWireRight = Box("stethoRight", 2, -4);
		// Both wires report their collisions to op; the pointers they are dropped on start
		// inactive.
		op.stethoWireLeft.Add<stethoColider>().OperationPreparation_Objects = op;
		op.stethoWireRight.Add<stethoColider>().OperationPreparation_Objects = op;
		op.stethoPositionLeft = Box("stethoPointerLeft", -1, 1, false);
		op.stethoPositionRight = Box("stethoPointerRight", 1, 1, false);
		op.picker = Box("picker", -2, -2, false);
		op.cotton = Box("cotton", 0, -2, false);
		op.Bottle = Box("bottle", 2, -2, false);
		op.pickerWCotton = Box("pickerWithCottonTray", 0, -3, false);
		op.injectionFilling = Box("Injection", 0, 3, false);
		op.InjPointer = Box("pointer", -1.5f, 3, false);
		// The cotton, bottle and injection pointer report their collisions to op.
		foreach (GameObject go in new[] { op.cotton, op.Bottle, op.InjPointer })
			go.Add<FirstAidCollisions>().OperationPreparation_Objects = op;
		op.ecgCurrent = Ui("ecgCurrent");
		op.ecgCurrent.Add<AudioSource>().playOnAwake = false;
		// Fill runs last so the objects wired above are kept and only the remaining fields get
		// plain inactive objects.
		return Fill(op);
	}

	[Fact]
	public void OperationPreparationRunsFromStethoscopeToNext()
	{
		OperationPreparation op = BuildPreparation();
		// Set by hand here; the flag-off test shows the left button does nothing once its flag is
		// cleared.
		op.stethoLeftPressable = true;
		Drop(op.stethoWireLeft, op.LeftStethoButton, op.stethoPositionLeft);
		Assert.False(op.stethoPositionLeft.activeSelf);
		Drop(op.stethoWireRight, op.RightStethoButton, op.stethoPositionRight);
		// Times add up from the right drop: machine on by 1.5 s, its sound by 2 s, brain pointer
		// on and current off by 5.5 s, all stethoscope objects gone by 7.5 s.
		Scene.Run(1.5f);
		Assert.True(op.ecgMachine.activeSelf);
		Scene.Run(.5f);
		Assert.True(op.ecgCurrent.GetComponent<AudioSource>().isPlaying);
		Scene.Run(3.5f);
		Assert.True(op.BrainPointer.activeSelf);
		Assert.False(op.ecgCurrent.activeSelf);
		Scene.Run(2);
		Assert.False(op.ecgMachine.activeSelf || op.stethoWireLeft.activeSelf || op.stethoWireRight.activeSelf);

		Drop(op.picker, op.pickerPressed, op.cotton);
		Drop(op.pickerWCotton, null, op.Bottle);
		Assert.True(op.pickerWCottonAnimation.activeSelf);
		FirstAidCollisions events = op.cotton.GetComponent<FirstAidCollisions>();
		// From here the event methods are called directly, in the order the steps need.
		events.disablePicker();
		op.InjectionBottleCapPressed();
		op.injectionBtnPressed();
		events.CallDragInjection();
		Assert.False(op.Bottle.activeSelf || op.injBottle.activeSelf || op.injBCap.activeSelf);
		// The injection is dragged from (0, 3) to the pointer at (-1.5, 3).
		Drop(op.injectionFilling, null, op.InjPointer);
		Assert.True(op.injectionPerform.activeSelf);
		events.CallEnableBandageAni();
		Assert.True(op.nextButton.activeSelf && op.sceneEndParticles.activeSelf);
		op.changeScene();
		Assert.Equal("HairCuttingScene", Player.Level);
	}

	static GameObject Foam(HeadShaving hs, string tag, GameObject parent, float x, float y)
	{
		GameObject go = Box(tag, x, y, true, .4f, parent);
		go.tag = tag;
		go.Add<Image>().enabled = false;
		go.Add<FoamCollider>().HeadShaving_Objects = hs;
		return go;
	}

	/// A sweep over the 8 x 8 patches, row by row, then the given points.
	static float[] Rows(params float[] then)
	{
		List<float> p = new List<float>();
		for (int j = 0; j < 8; j++)
			p.AddRange(new[] { j % 2 * 4 - 2f, 1.75f - j * .5f, 2 - j % 2 * 4f, 1.75f - j * .5f });
		p.AddRange(then);
		return p.ToArray();
	}

	static HeadShaving BuildShaving()
	{
		Open("HairCuttingScene");
		HeadShaving hs = Scene.Make("HeadShaving").Add<HeadShaving>();
		hs.Characters = Ui("Characters", true);
		hs.hair = Ui("hair", true);
		for (int i = 0; i < 3; i++)
		{
			Ui("character", parent: hs.Characters);
			Ui("hair", parent: hs.hair);
		}
		hs.applyFoam = Ui("applyFoam", true);
		hs.shaveFoam = Ui("shaveFoam");
		for (int i = 0; i < 64; i++)
		{
			// Patch i sits at column i % 8 and row i / 8, 0.5 apart: patch 9 is at (-1.25, 1.25).
			// The tag "appplyFoam" is used as spelled.
			Foam(hs, "appplyFoam", hs.applyFoam, i % 8 * .5f - 1.75f, 1.75f - i / 8 * .5f);
			Foam(hs, "shaveFoam", hs.shaveFoam, i % 8 * .5f - 1.75f, 1.75f - i / 8 * .5f);
		}
		// The three ear patches sit at x = -2.75, left of every row sweep, and with no parent Ui
		// puts them on the canvas.
		hs.earFoam1 = Foam(hs, "appplyFoam", null, -2.75f, .5f);
		hs.earFoam2 = Foam(hs, "appplyFoam", null, -2.75f, 0);
		hs.earFoam3 = Foam(hs, "appplyFoam", null, -2.75f, -.5f);
		hs.creamGP = Box("creamGP", 0, -4, false);
		hs.RazorGP = Box("RazorGP", 0, -4, false);
		hs.tissueGP = Box("tissueGP", 0, -4, false);
		hs.creamGP.Add<AudioSource>();
		hs.RazorGP.Add<AudioSource>();
		return Fill(hs);
	}

	[Fact]
	public void HeadShavingCreamsShavesWipesAndShowsNext()
	{
		// Character 2 makes the third child of Characters and of hair the shown one, as checked
		// after the second build.
		GameManager.Instance.characterID = 2;
		HeadShaving hs = BuildShaving();
		hs.CreamPressable = true;
		Player.Frame();
		// One top-row stroke and BackClick check that the count rises and that leaving goes to
		// CheckUp; the scene is then built afresh.
		Path(hs.creamGP, hs.CreamPressed, -2, 1.75f, 2, 1.75f);
		Scene.Run(2);
		Player.Release();
		Assert.True(GameManager.Instance.FoamCollided > 0);
		hs.BackClick();
		Assert.Equal("CheckUp", Player.Level);

		hs = BuildShaving();
		hs.CreamPressable = true;
		Player.Frame();
		Assert.True(hs.Characters.transform.GetChild(2).gameObject.activeSelf && hs.hair.transform.GetChild(2).gameObject.activeSelf);

		// The full sweep ends at (-2.75, 0.75), passing the ear patches, and 67 is the 64 grid
		// patches plus the 3 ear ones.
		Path(hs.creamGP, hs.CreamPressed, Rows(-2.75f, .75f));
		Scene.Run(2);
		Player.Release();
		Assert.Equal(67, GameManager.Instance.FoamCollided);
		Assert.False(hs.hair.activeSelf || hs.applyFoam.activeSelf || hs.creamGP.activeSelf);
		Assert.True(hs.shaveFoam.activeSelf);

		Path(hs.RazorGP, hs.RazorPressed, Rows());
		Scene.Run(2);
		Player.Release();
		// Rows() alone never reaches the ear column, whose boxes span x -2.95 to -2.55, so 3
		// patches are left for the tissue.
		Assert.Equal(3, GameManager.Instance.FoamCollided);
		Assert.False(hs.shaveFoam.activeSelf || hs.RazorGP.activeSelf);
		Assert.True(hs.earFoam2.GetComponent<BoxCollider2D>().enabled);

		// The stroke down x = -2.75 from 0.75 to -0.75 passes all three ear patches at y 0.5, 0
		// and -0.5.
		Path(hs.tissueGP, hs.tissuePressed, -2.75f, .75f, -2.75f, -.75f);
		Scene.Run(2);
		Player.Release();
		Assert.Equal(0, GameManager.Instance.FoamCollided);
		Assert.True(hs.nextButton.activeSelf && hs.sceneEndParticles.activeSelf);
		hs.changeScene();
		Assert.Equal("operationScene", Player.Level);
	}

	/// <summary>
	/// Adds an operationCollisions that reports to op and returns the same object so calls can be
	/// nested.
	/// </summary>
	static GameObject Relay(GameObject go, OperationScene op)
	{
		go.Add<operationCollisions>().OperationScene_Objects = op;
		return go;
	}

	static OperationScene BuildOperation(out AnimationEndingFunctions events)
	{
		Open("operationScene");
		OperationScene op = Scene.Make("OperationScene").Add<OperationScene>();
		op.picker = Box("picker", -2, -3);
		op.cotton = Relay(Box("cotton", -1, -3), op);
		op.Bottle = Relay(Box("bottle", 1, -3), op);
		op.pickerWCotton = Box("pickerWithCottonTray", 0, -4, false);
		op.Detol = Box("Detol", 2, -1);
		op.Detol.Add<ScaleTo>();
		op.detolOnHead = Box("detolOnHead", 0, 2, false, 1);
		op.detolOnHead.Add<Image>().color = new Color(1, 1, 1, 0);
		op.stethoWireRight = Relay(Box("stethoRight", 2, -4, false), op);
		op.stethoWireRight.Add<Image>();
		op.EcgPointer = Box("stethoPointerRight", 1, 0, false);
		op.BrainPointer = Box("brainPointer", -1, 1, false);
		op.tweezerGP = Relay(Box("TweezerGP", -2, -1, false), op);
		op.boneBtn = Relay(Box("boneButton", 2, -2, false), op);
		op.innerSkinLayerStatic = Box("inSkinStatic", 0, 1, false);
		op.needleGP = Box("needleGP", 0, -4, false, .3f);
		op.stichesCollection = Ui("stichesCollection");
		op.stiches = new GameObject[8];
		// Eight stitches 0.5 apart along y = 3, only the first active, each with an active hint
		// child.
		for (int i = 0; i < 8; i++)
		{
			op.stiches[i] = Relay(Box("stich", i * .5f - 1.75f, 3, i == 0, .3f, op.stichesCollection), op);
			op.stiches[i].tag = "stich";
			Ui("hint", true, parent: op.stiches[i]);
		}
		op.SkinLayerReverseAni = Ui("SkinLayerReverseAni");
		Ui("hint", true, parent: op.SkinLayerReverseAni);
		op.BoneLayer = Ui("BoneLayer", true);
		op.ecgCurrent = Ui("ecgCurrent");
		op.BoneLayer.Add<AudioSource>().playOnAwake = false;
		op.ecgCurrent.Add<AudioSource>().playOnAwake = false;
		Fill(op);
		// Fill must come before this wiring, since dettol.Marker is read from op.Marker and would
		// otherwise be null.
		CancerDetole dettol = op.Detol.Add<CancerDetole>();
		dettol.OperationScene_Objects = op;
		dettol.DetoleOnhead = op.detolOnHead;
		dettol.Marker = op.Marker;
		events = Scene.Make("Events").Add<AnimationEndingFunctions>();
		events.OperationScene_Objects = op;
		// Set before the frame that Player.Frame runs, so the scene starts with the picker step
		// open.
		op.pickerFlag = true;
		Player.Frame();
		return op;
	}

	/// Rubs the dettol on the head for the seconds, then lets it go back.
	static void Dettol(OperationScene op, float seconds)
	{
		// (0, 2) is where detolOnHead sits; the press is held there for the given seconds, then
		// released and DetoleReleased is called.
		Path(op.Detol, op.DetolePressed, 0, 2);
		Scene.Run(seconds);
		Player.Release();
		op.DetoleReleased();
		Scene.Run(1);
	}

	static void Stitch(OperationScene op, AnimationEndingFunctions events)
	{
		op.NeedlePressed();
		foreach (GameObject stitch in op.stiches)
		{
			// Each stitch must already be active when its turn comes, so the test fails if a drop
			// does not bring up the next one.
			Assert.True(stitch.activeSelf);
			Drop(op.needleGP, null, stitch);
			events.StopNeedleAni();
		}
		// The next button appears only 2 s after the last stitch.
		Assert.False(op.nextButton.activeSelf);
		Scene.Run(2);
		Assert.True(op.nextButton.activeSelf && op.sceneEndParticles.activeSelf);
		Assert.False(op.needleGP.activeSelf);
	}

	[Fact]
	public void BrainOperationRunsToNextAndStitchesAllEightWhenPlayedAgain()
	{
		OperationScene op = BuildOperation(out AnimationEndingFunctions events);
		// Building the scene alone must leave these as the last recorded entries.
		Assert.Equal("BrainOperationScene", FirebaseAnalytics.Events[^1]);
		Assert.Equal("Interstitial:Interstitial", RALNELOR.Instance.Asked[^1]);
		Drop(op.picker, op.pickerPressed, op.cotton);
		Drop(op.pickerWCotton, null, op.Bottle);
		Scene.Run(2);
		Assert.True(op.pickerWYellowCotton.activeSelf);
		Scene.Run(4);
		Assert.True(op.detolOnHead.activeSelf);
		Dettol(op, 2);
		// After 2 s of rubbing the dettol leaves to x = -100 and the marker shows.
		Assert.Equal(-100, op.Detol.transform.position.x);
		Assert.True(op.Marker.activeSelf);
		events.disablePicker();
		Assert.False(op.Bottle.activeSelf);

		op.MarkerPressed();
		events.CalldisableMarker();
		op.ScalpelPressed();
		events.CalldisableScalpel();
		op.cutterPressed();
		events.CalldisableCutter();
		Assert.True(op.BoneLayer.GetComponent<AudioSource>().isPlaying);
		op.scissorPressed();
		events.CalldisableScissor();
		Drop(op.stethoWireRight, op.RightStethoButton, op.EcgPointer);
		Scene.Run(2);
		Assert.True(op.ecgCurrent.GetComponent<AudioSource>().isPlaying);
		Scene.Run(4.5f);
		Assert.True(op.tweezer.activeSelf);
		Drop(op.tweezerGP, op.TweezerPressed, op.BrainPointer);
		Assert.False(op.BrainPointer.activeSelf);
		events.CalldisableTweezer();
		op.inSkinPressed();
		events.CallInnerSkinApplied();
		Drop(op.boneBtn, op.BonePressed, op.innerSkinLayerStatic);
		Assert.True(op.BoneStaticGP.activeSelf);
		op.outSkinPressed();
		events.CallNeedleActive();
		Stitch(op, events);
		op.changeScene();
		Assert.Equal("BandageScene", Player.Level);

		// A second build, stitched right away, checks all eight stitches come up in turn again.
		op = BuildOperation(out events);
		Stitch(op, events);
	}

	[Fact]
	public void DettolLeavesOnlyOnceTheHeadIsOpaque()
	{
		OperationScene op = BuildOperation(out _);
		op.detolOnHead.SetActive(true);
		Dettol(op, .5f);
		// Half a second leaves the head partly covered, the dettol back at x = 2 and no marker;
		// the next 1.5 s must add to it, making 2 s in all, before it leaves.
		Assert.InRange(op.detolOnHead.GetComponent<Image>().color.a, .2f, .9f);
		Assert.Equal(2, op.Detol.transform.position.x, 3);
		Assert.False(op.Marker.activeSelf);
		Dettol(op, 1.5f);
		Assert.Equal(-100, op.Detol.transform.position.x);
		Assert.True(op.Marker.activeSelf);
	}

	[Fact]
	public void ToolButtonPressedAgainWithItsFlagOffDoesNothing()
	{
		// Each tool button is pressed, its next step run, then pressed again; the second press
		// must set no DragSprite and show no pointer.
		OperationPreparation prep = BuildPreparation();
		prep.stethoLeftPressable = true;
		prep.LeftStethoButton();
		prep.LeftStethoCollided();
		prep.LeftStethoButton();
		Assert.Null(prep.DragSprite);
		Assert.False(prep.stethoPositionLeft.activeSelf);
		prep.injBtnEnable();
		prep.pickerPressed();
		prep.EnablePickerWithCotton();
		prep.pickerPressed();
		Assert.Same(prep.pickerWCotton, prep.DragSprite);

		HeadShaving hs = BuildShaving();
		hs.CreamPressable = true;
		hs.CreamPressed();
		hs.EnableRazor();
		hs.CreamPressed();
		Assert.Null(hs.DragSprite);
		Assert.False(hs.creamGP.activeSelf);

		OperationScene op = BuildOperation(out _);
		op.DisableScissor();
		op.RightStethoButton();
		op.RightStethoCollided();
		op.RightStethoButton();
		Assert.Null(op.DragSprite);
		Assert.False(op.EcgPointer.activeSelf);
	}

	[Fact]
	public void BrainBandageAppliesAndShowsNext()
	{
		// Character 1 makes child 1 of character the shown variant.
		GameManager.Instance.characterID = 1;
		Open("BandageScene");
		BandageScene scene = Scene.Make("BandageScene").Add<BandageScene>();
		scene.character = Ui("character", true);
		for (int i = 0; i < 3; i++)
			Ui("variant", parent: scene.character);
		// Fill returns the scene, so the bandage button can be turned on in the same statement.
		Fill(scene).BandageBtn.SetActive(true);
		Player.Frame();
		Assert.Equal("BrainBandageScene", FirebaseAnalytics.Events[^1]);
		Assert.True(scene.character.transform.GetChild(1).gameObject.activeSelf);
		scene.BandagePressed();
		Assert.False(scene.BandageBtn.activeSelf);
		Assert.True(scene.character.GetComponent<Animator>().enabled && scene.applyBandage.GetComponent<Animator>().enabled);
		scene.badageApplied();
		Assert.True(scene.nextButton.activeSelf && scene.sceneEndParticles.activeSelf);
		// Back goes to operationScene and changeScene to LastScene, both read from Player.Level.
		scene.onBackClick();
		Assert.Equal("operationScene", Player.Level);
		scene.changeScene();
		Assert.Equal("LastScene", Player.Level);
	}
}
