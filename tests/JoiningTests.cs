/*
 * Tests that rebuild the skin joining, bone check-up and stent scenes in code, then play each one
 * through timed drops and direct button calls until it saves progress and loads the next level.
 * The helpers create inactive objects, silent audio sources, drop targets, disabled movers and
 * drag tools that send named messages to the scene component's object. Drop waits for a tool to
 * settle and then drags it to its target's position, and each stage's checks depend on the waits
 * between drops. The two smaller tests isolate the stitch sound timing and the stent tool bar's
 * tray switching.
 */
using UnityEngine;
using Xunit;

public class JoiningTests
{
	static GameObject Off(string name, GameObject parent = null) { return Scene.Make(name, parent: parent, active: false); }

	/// <summary>
	/// playOnAwake is false, so isPlaying is true only after the scene itself plays the sound.
	/// </summary>
	static void Sound(GameObject go) { go.Add<AudioSource>().playOnAwake = false; }

	/// <summary>
	/// Pointers are inactive 1-size boxes; a scene step activates them when its tool should be
	/// dropped.
	/// </summary>
	static GameObject Pointer(string name, float x = 0, float y = 1) { return Scene.Box(name, x, y, 1, active: false); }

	/// <summary>
	/// The moveTo starts disabled, so enabling it later sends the object left (MoveOutOfScreen) or
	/// right (MoveOutOfScreenRight). With neither flag, its other settings apply.
	/// </summary>
	static void Mover(GameObject go, bool left = false, bool right = false)
	{
		moveTo move = go.Add<moveTo>();
		move.enabled = false;
		move.MoveOutOfScreen = left;
		move.MoveOutOfScreenRight = right;
	}

	static GameObject Tool(MonoBehaviour scene, string name, float x, string click, string hit, GameObject pointer, GameObject parent = null, bool active = true)
	{
		// Each tool is a 1-size box on the tool row at y -3.5. Its click and hit strings name
		// methods on the scene's object.
		GameObject go = Scene.Box(name, x, -3.5f, 1, parent, active);
		DragAndColide drag = go.Add<DragAndColide>();
		drag.XPos_moveOnActive = x;
		drag.targetObject = scene.gameObject;
		drag.targetFunctionOnClick = click;
		drag.targetFunction = hit;
		drag.collisionObject = pointer;
		return go;
	}

	static void Drop(GameObject tool, GameObject target)
	{
		// The 1.1 s wait lets a newly shown tool reach its spot before it is dragged. The drag
		// goes to the target's current world x and y.
		Scene.Run(1.1f);
		Scene.Drag(tool, target.transform.position.x, target.transform.position.y);
	}

	static tk2dCamera ZoomingCamera()
	{
		tk2dCamera camera = Camera.main.gameObject.Add<tk2dCamera>();
		// The ZoomCamera starts disabled, so only the scene starts the zoom.
		camera.gameObject.Add<ZoomCamera>().enabled = false;
		return camera;
	}

	static SkinJoiningScene BuildSkinJoining()
	{
		SkinJoiningScene s = Scene.Make("SkinJoiningScene").Add<SkinJoiningScene>();
		s.MyCamera = ZoomingCamera();
		GameObject openers = Scene.Make("Openers");
		s.leftOpener = Scene.Box("LeftOpener", -1.7f, 0, 1, openers);
		s.rightOpener = Scene.Box("RightOpener", 0.3f, 0, 1, openers);
		// Only the left opener's collider stays on. The test presses both openers through the
		// scene's methods instead of dragging them.
		s.rightOpener.GetComponent<BoxCollider>().enabled = false;
		Mover(s.leftOpener, left: true);
		Mover(s.rightOpener, right: true);
		s.leftOpenerPointer = Scene.Make("LeftPointer");
		s.rightOpenerPointer = Off("RightPointer");
		s.cutComplete = Scene.Make("CutComplete");
		s.OpenChest = Off("OpenChest");
		s.NeedlePointer = Pointer("NeedlePointer");
		s.needle = Tool(s, "Needle", 2, "NeedleBtnPressed", "NeedleCollidedWithPointer", s.NeedlePointer, active: false);
		s.needle.Add<Animator>().enabled = false;
		Mover(s.needle);
		s.bandageRoll = Tool(s, "BandageRoll", 2, "BandageBtnPressed", "BandageCollidedWithPointer", s.NeedlePointer, active: false);
		Mover(s.bandageRoll);
		// The tool order is openers, needle, bandage roll, so showing the next tool moves along
		// that list.
		s.gpTools = new[] { openers, s.needle, s.bandageRoll };
		Sound(s.woundStichingAni = Off("Stitching"));
		s.bandage = Off("Bandage");
		s.Balloons = Off("Balloons");
		s.nextButton = Off("NextButton");
		return s;
	}

	[Fact]
	public void SkinJoiningClosesStitchesBandagesAndSavesProgress()
	{
		Scene.Open("SkinJoiningScene");
		GameManager.Instance.ToolCounter = 0;
		GameManager.Instance.StageSelected = 2;
		// SurgeryCount starts at 0 and StageSelected is 2, so the first NextScene must save stage
		// 2 and raise the count to 1.
		PlayerPrefs.SetInt("SurgeryCount", 0);
		GameManager.Instance.SaveplayerPrefs = 0;
		SkinJoiningScene s = BuildSkinJoining();
		Player.Frame();
		s.LeftOpenerBtnPressed();
		s.RightOpenerBtnPressed();
		Scene.Run(3.5f);
		// Three and a half seconds after both presses, the openers sit off screen at -10 and 5,
		// the zoom is 1.5, and the open chest shows. After 3.6 s more, the zoom is 1, the needle
		// shows and the opener tray is hidden.
		Assert.True(s.leftOpener.transform.position.x == -10 && s.rightOpener.transform.position.x == 5);
		Assert.Equal(1.5f, s.MyCamera.ZoomFactor);
		Assert.True(s.OpenChest.activeSelf);
		Scene.Run(3.6f);
		Assert.Equal(1f, s.MyCamera.ZoomFactor);
		Assert.True(s.needle.activeSelf && !s.gpTools[0].activeSelf);

		Drop(s.needle, s.NeedlePointer);
		Scene.Run(3.2f);
		// 3.2 s after the needle lands, its Animator and the stitching object are on. The bandage
		// roll replaces the needle 8 s later.
		Assert.True(s.needle.GetComponent<Animator>().enabled && s.woundStichingAni.activeSelf);
		Scene.Run(8);
		Assert.True(s.bandageRoll.activeSelf && !s.needle.activeSelf);

		Drop(s.bandageRoll, s.NeedlePointer);
		Scene.Run(6.6f);
		Assert.True(s.bandage.activeSelf && s.Balloons.activeSelf && s.nextButton.activeSelf);
		s.NextScene();
		Assert.Equal(2, GameManager.Instance.SaveplayerPrefs);
		Assert.Equal(1, PlayerPrefs.GetInt("SurgeryCount"));
		Assert.Equal("LastScene", Player.Level);
		// With SurgeryCount already 2 and StageSelected 1, a second NextScene leaves both the
		// count and the saved stage at 2.
		PlayerPrefs.SetInt("SurgeryCount", 2);
		GameManager.Instance.StageSelected = 1;
		s.NextScene();
		Assert.Equal(2, PlayerPrefs.GetInt("SurgeryCount"));
		Assert.Equal(2, GameManager.Instance.SaveplayerPrefs);
	}

	[Fact]
	public void SkinJoiningStitchSoundRepeatsEachSecondUntilCancelInvoke()
	{
		Scene.Open();
		// ToolCounter starts at 1, so the opener stage is skipped and the needle is shown by hand.
		GameManager.Instance.ToolCounter = 1;
		SkinJoiningScene s = BuildSkinJoining();
		s.needle.SetActive(true);
		Drop(s.needle, s.NeedlePointer);
		AudioSource sound = s.woundStichingAni.GetComponent<AudioSource>();
		Scene.Run(2.5f);
		Assert.False(sound.isPlaying);
		// The sound is silent 2.5 s after the drop and then plays at every one-second check for
		// seven seconds. It is stopped after each check so the next check sees a new play, not the
		// same one still running. Two more seconds with no sound show the repeat was cancelled.
		for (int second = 3; second <= 9; second++)
		{
			Scene.Run(1);
			Assert.True(sound.isPlaying);
			sound.Stop();
		}
		Scene.Run(2);
		Assert.False(sound.isPlaying);
	}

	[Fact]
	public void BoneCheckUpRunsEveryToolAndSavesProgress()
	{
		Scene.Open("CheckUpBone");
		GameManager.Instance.ToolCounter = 0;
		GameManager.Instance.StageSelected = 1;
		GameManager.Instance.SaveplayerPrefs = 0;
		BoneCheckUpScene b = Scene.Make("BoneCheckUpScene").Add<BoneCheckUpScene>();
		b.gpTools = new GameObject[5];
		// Five silent trays, all inactive. Tray 0 (the stethoscope) is turned on by hand.
		for (int i = 0; i < 5; i++)
			Sound(b.gpTools[i] = Off("Tool" + i));
		(b.stethoTool = b.gpTools[0]).SetActive(true);
		b.stethoLeftPointer = Pointer("LeftPointer", -1);
		b.stethoRightPointer = Pointer("RightPointer", 1);
		b.stethoLeft = Tool(b, "StethoLeft", -1.5f, "stethoLeftBtnPressed", "leftStethoCollidedWithPointer", b.stethoLeftPointer, b.gpTools[0]);
		// The right stethoscope starts inactive. Dropping the left one shows it and starts tray
		// 0's sound.
		b.stethoRight = Tool(b, "StethoRight", 1.5f, "stethoRightBtnPressed", "rightStethoCollidedWithPointer", b.stethoRightPointer, b.gpTools[0], false);
		Mover(b.stethoLeft);
		Mover(b.stethoRight);
		b.ScanMachine = Off("ScanMachine");
		b.ScanMachine.Add<moveTo>();
		b.current = Off("Current");

		b.cap = Scene.Make("Cap", parent: b.gpTools[1]);
		b.cotton = Scene.Box("Cotton", 0, 0, 1, b.gpTools[1]);
		b.cotton.Add<ScaleUpDown>().enabled = false;
		b.gelBottle = Scene.Box("GelBottle", 1.5f, 1, 1, b.gpTools[1]);
		b.picker = Tool(b, "Picker", -1.5f, "", "pickerCollidedWithCotton", b.cotton, b.gpTools[1]);
		// As in the heart cleaning setup, the picker's collider starts off until CapPressed.
		b.picker.GetComponent<BoxCollider>().enabled = false;
		b.picker.Add<ScaleUpDown>().enabled = false;
		b.picker.Add<Animator>().enabled = false;
		tk2dSprite picker = b.picker.Add<tk2dSprite>();
		BCUAnimationMethods clip = b.picker.Add<BCUAnimationMethods>();
		clip.CheckUpScene_Objects = b;
		b.gel = Off("Gel");
		tk2dSprite gel = b.gel.Add<tk2dSprite>();
		gel.color = new Color(1, 1, 1, 0);
		// The gel starts transparent with FadingIn set, so it fades to alpha 1 when rubbed. It
		// starts inactive.
		b.gel.Add<FadeOut>().FadingIn = true;

		b.injectionPointer = Pointer("InjectionPointer");
		b.injectionBtn = Tool(b, "Injection", -1.5f, "injectionBtnPressed", "InjectionCollidedWithPointer", b.injectionPointer, b.gpTools[2]);
		b.injectionPerform = Off("Injecting", b.gpTools[2]);
		b.oxyPointer = Pointer("OxyPointer");
		b.oxyWire = Tool(b, "OxyWire", -1.5f, "OxyBtnPressed", "OxyWireCollidedWithPointer", b.oxyPointer, b.gpTools[3]);
		Mover(b.oxyWire);
		b.xrayPointer = Pointer("XrayPointer");
		b.electrodes = Tool(b, "Electrodes", -1.5f, "ElectrodeBtnPressed", "electrodeCollidedWithPointer", b.xrayPointer, b.gpTools[4]);
		Mover(b.electrodes);
		b.xray_machine = Off("XrayMachine");
		Off("Screen", b.xray_machine);
		Mover(b.xray_machine);
		b.Balloons = Off("Balloons");
		b.nextButton = Off("NextButton");

		Drop(b.stethoLeft, b.stethoLeftPointer);
		Assert.True(b.stethoTool.GetComponent<AudioSource>().isPlaying && b.stethoRight.activeSelf);
		Drop(b.stethoRight, b.stethoRightPointer);
		Scene.Run(1.1f);
		// About a second after the second stethoscope lands, the current shows. Five seconds later
		// it is gone, the scan machine has left to x -10, and tray 1 has replaced tray 0.
		Assert.True(b.current.activeSelf);
		Scene.Run(5);
		Assert.False(b.current.activeSelf);
		Assert.Equal(-10, b.ScanMachine.transform.position.x);
		Assert.True(b.gpTools[1].activeSelf && !b.gpTools[0].activeSelf);

		Scene.Run(1.1f);
		b.CapPressed();
		Drop(b.picker, b.cotton);
		Assert.Equal("picker2", picker.SpriteName);
		Drop(b.picker, b.gelBottle);
		Assert.True(b.picker.GetComponent<Animator>().enabled);
		// The test calls the BCUAnimationMethods steps directly. Rubbing brings the gel alpha to 1
		// in 0.7 s, and after the image change and StopRubSound it falls back to 0.
		clip.cottonIsColliding();
		Scene.Run(0.7f);
		Assert.Equal(1, gel.color.a);
		clip.changeCottonImage();
		Assert.Equal("picker3", picker.SpriteName);
		clip.StopRubSound();
		Scene.Run(0.7f);
		Assert.Equal(0, gel.color.a);
		clip.ShowNextTool();

		Drop(b.injectionBtn, b.injectionPointer);
		Assert.True(b.injectionPerform.activeSelf && !b.injectionBtn.activeSelf);
		// ShowNextTool is called again after the injection, moving on to the oxygen wire tray.
		clip.ShowNextTool();

		Drop(b.oxyWire, b.oxyPointer);
		Scene.Run(3);
		// The oxygen sound is playing 3 s after the wire lands. 1.2 s later it has stopped and
		// tray 4 (the electrodes) is shown.
		Assert.True(b.gpTools[3].GetComponent<AudioSource>().isPlaying);
		Scene.Run(1.2f);
		Assert.True(b.gpTools[4].activeSelf && !b.gpTools[3].GetComponent<AudioSource>().isPlaying);

		Drop(b.electrodes, b.xrayPointer);
		Scene.Run(3.2f);
		// The X-ray screen child must be active in the hierarchy, so the machine itself has to be
		// active as well. The balloons and next button follow 4 s later.
		Assert.True(b.xray_machine.transform.GetChild(0).gameObject.activeInHierarchy);
		Scene.Run(4);
		Assert.True(b.Balloons.activeSelf && b.nextButton.activeSelf);
		b.NextScene();
		// NextScene saves the selected stage 1 and loads StageSelection.
		Assert.Equal(1, GameManager.Instance.SaveplayerPrefs);
		Assert.Equal("StageSelection", Player.Level);
	}

	[Fact]
	public void StentCreamsCutsOpensStentsClosesAndStitches()
	{
		Scene.Open("StuntScene");
		GameManager.Instance.ToolCounter = 0;
		GameManager.Instance.StageSelected = 3;
		StuntScene s = Scene.Make("StuntScene").Add<StuntScene>();
		s.MyCamera = ZoomingCamera();
		s.Drop = Off("Drop");
		s.cutComplete = Off("CutComplete");
		s.OpenChest = Off("OpenChest");
		s.Balloons = Off("Balloons");
		s.nextButton = Off("NextButton");
		s.closeVein = Off("CloseVein");
		s.closeVein.Add<tk2dSpriteAnimator>().enabled = false;
		Sound(s.closeVein);
		Sound(s.woundStichingAni = Off("Stitching"));
		s.Pointers = Off("Pointers");
		s.scalpelCuts = Scene.Make("ScalpelCuts");
		s.woundPointers = Pointer("WoundPointers");

		StainsCreamDMC cream = Scene.Box("Cream", 0, -3.5f).Add<StainsCreamDMC>();
		StuntScalpelDMC scalpel = Scene.Box("Scalpel", 0, -3.5f, active: false).Add<StuntScalpelDMC>();
		cream.StuntScene_Objects = scalpel.StuntScene_Objects = s;
		cream.targetObject = scalpel.targetObject = s.gameObject;
		cream.targetFunctionOnClick = "CreamBtnPressed";
		scalpel.targetFunctionOnClick = "ScalpelBtnPressed";
		cream.collidingObject = cream.gameObject;
		scalpel.collidingObject = scalpel.gameObject;
		Mover(cream.gameObject);
		Mover(scalpel.gameObject);
		cream.collisionObjects = new GameObject[4];
		cream.Stains = new GameObject[4];
		scalpel.collisionObjects = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// The four stains sit at x -2.25, -0.75, 0.75 and 2.25, spaced 1.5 apart. Each has a
			// scalpel cut box above it at y 1.5, with its renderer off until that cut is made.
			float x = 1.5f * i - 2.25f;
			cream.collisionObjects[i] = Scene.Box("StainPointer" + i, x, 0, 0.5f, s.Pointers);
			cream.Stains[i] = Scene.Make("Stain" + i, x, 0);
			Off("StainCream", cream.Stains[i]);
			cream.Stains[i].Add<ScaleUpDown>().enabled = false;
			scalpel.collisionObjects[i] = Scene.Box("Cut" + i, x, 1.5f, 0.5f, s.scalpelCuts);
			scalpel.collisionObjects[i].Add<MeshRenderer>().enabled = false;
		}

		GameObject openers = Off("Openers");
		Sound(openers);
		s.leftOpenerPointer = Pointer("LeftPointer", -1.7f, 0.2f);
		s.rightOpenerPointer = Pointer("RightPointer", 0.3f, 0.3f);
		s.leftOpener = Tool(s, "LeftOpener", -1.5f, "LeftOpenerBtnPressed", "leftOpennerCollidedWithPointer", s.leftOpenerPointer, openers);
		s.rightOpener = Tool(s, "RightOpener", 1.5f, "RightOpenerBtnPressed", "RightOpennerCollidedWithPointer", s.rightOpenerPointer, openers, false);
		// The tk2dButtons start disabled. The test later checks that the vein-closing step turns
		// them on, so the openers can be removed.
		s.leftOpener.Add<tk2dButton>().enabled = false;
		s.rightOpener.Add<tk2dButton>().enabled = false;
		Mover(s.leftOpener, left: true);
		Mover(s.rightOpener, right: true);
		s.stunt = Tool(s, "Stunt", 0, "StuntBtnPressed", "StuntCollidedWithPointer", s.woundPointers, active: false);
		s.needle = Tool(s, "Needle", 0, "NeedleBtnPressed", "NeedleCollidedWithPointer", s.woundPointers, active: false);
		s.needle.Add<Animator>().enabled = false;
		Mover(s.needle);
		s.gpTools = new[] { cream.gameObject, scalpel.gameObject, openers, s.stunt, s.needle };

		foreach (GameObject pointer in cream.collisionObjects)
		{
			// Each stain gets the cream, with 1.2 s after each drop before the next one.
			Drop(cream.gameObject, pointer);
			Scene.Run(1.2f);
		}
		Scene.Run(1.1f);
		// Every stain shows its cream child and pulses. Two seconds later the scalpel replaces the
		// cream.
		Assert.All(cream.Stains, stain => Assert.True(stain.transform.GetChild(0).gameObject.activeSelf && stain.GetComponent<ScaleUpDown>().enabled));
		Scene.Run(2);
		Assert.True(scalpel.gameObject.activeSelf && !cream.gameObject.activeSelf);

		foreach (GameObject cut in scalpel.collisionObjects)
			Drop(scalpel.gameObject, cut);
		// Each cut's renderer is on right after its own drop. 2.2 s later, the cut-complete object
		// and the openers are shown and the scalpel is hidden.
		Assert.All(scalpel.collisionObjects, cut => Assert.True(cut.GetComponent<MeshRenderer>().enabled));
		Scene.Run(2.2f);
		Assert.True(s.cutComplete.activeSelf && openers.activeSelf && !scalpel.gameObject.activeSelf);

		Drop(s.leftOpener, s.leftOpenerPointer);
		Drop(s.rightOpener, s.rightOpenerPointer);
		Scene.Run(3.1f);
		Assert.Equal(1.5f, s.MyCamera.ZoomFactor);
		Assert.True(s.OpenChest.activeSelf);
		Scene.Run(3);
		Assert.Equal(1f, s.MyCamera.ZoomFactor);
		// After the chest opens and the zoom returns, the stent appears and the openers stay in
		// place, because they are removed only later.
		Assert.True(s.stunt.activeSelf && openers.activeSelf);

		Drop(s.stunt, s.woundPointers);
		// Dropping the stent at once shows the closing vein and hides both the open chest and the
		// stent.
		Assert.True(s.closeVein.activeSelf && !s.OpenChest.activeSelf && !s.stunt.activeSelf);
		Scene.Run(3.1f);
		Assert.Equal(1.5f, s.MyCamera.ZoomFactor);
		Assert.True(s.leftOpener.GetComponent<tk2dButton>().enabled);
		s.RemoveLeftOpenerBtnPressed();
		s.RemoveRightOpenerBtnPressed();
		Scene.Run(1.1f);
		// After the remove presses, the openers leave to -10 and 5 and the vein-closing sound
		// plays. Four seconds later the zoom is back to 1 and the needle shows.
		Assert.True(s.leftOpener.transform.position.x == -10 && s.rightOpener.transform.position.x == 5);
		Assert.True(s.closeVein.GetComponent<AudioSource>().isPlaying);
		Scene.Run(4);
		Assert.Equal(1f, s.MyCamera.ZoomFactor);
		Assert.True(s.needle.activeSelf);

		Drop(s.needle, s.woundPointers);
		Scene.Run(3.2f);
		// The stitching sound is playing and the closing vein is hidden 3.2 s after the needle
		// lands. After 8 s the balloons and next button show and the needle is gone.
		Assert.True(s.woundStichingAni.GetComponent<AudioSource>().isPlaying && !s.closeVein.activeSelf);
		Scene.Run(8);
		Assert.True(s.Balloons.activeSelf && s.nextButton.activeSelf && !s.needle.activeSelf);
		s.NextScene();
		// NextScene saves the selected stage 3 and loads LevelSelection.
		Assert.Equal(3, GameManager.Instance.SaveplayerPrefs);
		Assert.Equal("LevelSelection", Player.Level);
	}

	[Fact]
	public void StuntToolBarKeepsToolTwoInViewWhileToolThreeShows()
	{
		Scene.Open();
		// With ToolCounter at 1, the first two calls should leave tool 2 shown and tool 1 hidden.
		GameManager.Instance.ToolCounter = 1;
		StuntScene s = Scene.Make("StuntScene").Add<StuntScene>();
		s.gpTools = new GameObject[5];
		for (int i = 0; i < 5; i++)
			s.gpTools[i] = Scene.Make("Tool" + i);
		s.callShowNextTool();
		s.callShowNextTool();
		Assert.True(s.gpTools[2].activeSelf && !s.gpTools[1].activeSelf);
		// A third call must keep tool 2 active and leave tool 3 inactive.
		s.callShowNextTool();
		Assert.True(s.gpTools[2].activeSelf && !s.gpTools[3].activeSelf);
	}
}
