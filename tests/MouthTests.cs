/*
 * Plays the mouth-surgery scenes the way a user would, dragging each tool with simulated pointer
 * input and advancing scene time, then checks which objects are destroyed, hidden, scaled or
 * moved. The cleaning test chains six tools, and each one is expected to slide to x = 0 once the
 * previous one finishes, so its steps must run in order. BuildMiniGame wires a germ-shooting scene
 * whose prefabs are registered through Prefab, and two tests drive it by dragging the gun and
 * tapping the background. The stitch test does the same for the pin and the bandage.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MouthTests
{
	/// Presses on the tool, moves to each point in turn holding it there for the seconds, releases and waits again.
	static void Drag(GameObject tool, float seconds, params float[] xy)
	{
		Vector3 from = tool.transform.position;
		Player.Press(Scene.Screen(from));
		// The points come as flat x,y pairs, so the loop steps by two. An odd count makes xy[p +
		// 1] index past the end and throw.
		for (int p = 0; p < xy.Length; p += 2)
		{
			Vector3 to = new Vector3(xy[p], xy[p + 1], 0);
			// Ten evenly spaced moves per leg, with i / 10f running from 0.1 to 1, so the last
			// move lands exactly on the target. For example, going from y = -3.92 to y = 1, the
			// first step is at -3.428.
			for (int i = 1; i <= 10; i++)
				Player.Move(Scene.Screen(from + (to - from) * (i / 10f)));
			from = to;
			// Scene time runs while the pointer rests on the target, so a tool that must stay in
			// place gets the given seconds before the next leg or the release.
			Scene.Run(seconds);
		}
		Player.Release();
		Scene.Run(seconds);
	}

	/// <summary>
	/// Besides the tool script T, each tool gets a collider box, ScaleTo, a renderer and an audio
	/// source, so the script finds those components on its own object.
	/// </summary>
	static GameObject Tool<T>(string name, float x, float y) where T : Component
	{
		GameObject tool = Scene.Box(name, x, y);
		tool.Add<T>();
		tool.Add<ScaleTo>();
		tool.Add<MeshRenderer>();
		tool.Add<AudioSource>();
		return tool;
	}

	/// A container of spots in a row at height y, each a box with a sprite, a renderer and a hint child.
	static GameObject Spots(string name, float y, float size, params float[] xs)
	{
		GameObject spots = Scene.Make(name);
		foreach (float x in xs)
		{
			// Each spot is named by the container name plus its x value and placed under the
			// container, so tests can reach it by child index in creation order.
			GameObject spot = Scene.Box(name + x, x, y, size, spots);
			spot.Add<tk2dSprite>();
			spot.Add<MeshRenderer>();
			// The hint starts inactive as a child of its spot.
			Scene.Make("Hint", x, y, spot, false).Add<MeshRenderer>();
		}
		return spots;
	}

	/// <summary>
	/// Reads the sprite alpha of the i-th spot. The eye-drop step expects it to fall to 0 or below
	/// once drops land there.
	/// </summary>
	static float Alpha(GameObject spots, int i) { return spots.transform.GetChild(i).GetComponent<tk2dSprite>().color.a; }

	[Fact]
	public void MouthCleaningWipesPicksDrawsDropsAndMagnifiesIntoMiniGame()
	{
		Scene.Open("MouthCleaning");
		// Dirt gets four spots. The last two are lifted to y = 2 below, which gives two rows of
		// two.
		GameObject water = Spots("Water", 1, 1, -0.5f, 0.5f), dirt = Spots("Dirt", 1, 1, -0.5f, 0.5f, -0.5f, 0.5f);
		dirt.transform.GetChild(2).position = new Vector3(-0.5f, 2, 0);
		dirt.transform.GetChild(3).position = new Vector3(0.5f, 2, 0);
		GameObject pins = Spots("Pins", 1, 0.5f, -1.5f, -0.5f, 0.5f, 1.5f), wounds = Spots("Wounds", 0, 0.5f, -1.5f, -0.5f, 0.5f, 1.5f);
		GameObject eyes = Spots("Eyes", 1, 1, -1, 1);

		GameObject tissue = Tool<DragTissue>("Tissue", 0, -3.92f), bud = Tool<DragDirtCleaner>("Bud", 8, -3.92f);
		GameObject picker = Tool<DragPinPicker>("Picker", 8, -4.11f), syringe = Tool<DragInjSuck>("Syringe", 8, -4);
		GameObject dropper = Tool<DragEyeDroper>("Dropper", 8, -4), magnifier = Tool<MagnifierScript>("Magnifier", 8, -3.98f);
		DragTissue t = tissue.GetComponent<DragTissue>();
		(t.Water, t.CottonBud, t.TissueAfterPick) = (water, bud, Scene.Box("TissueAfterPick", 0, -3.92f, 1, tissue, false));
		DragDirtCleaner c = bud.GetComponent<DragDirtCleaner>();
		(c.Dirt, c.Picker, c.BudAfterPick) = (dirt, picker, Scene.Box("BudAfterPick", 8, -3.92f, 1, bud, false));
		DragPinPicker p = picker.GetComponent<DragPinPicker>();
		(p.Pins, p.Injection, p.pickerCollider, p.PickerAfterPick) = (pins, syringe, Scene.Box("Tip", 8, -3.61f, 0.5f, picker), Scene.Make("PickerAfterPick", 8, -4.11f, picker, false));
		p.Tray = Scene.Box("Tray", -5, -1, 1.5f);
		p.PinsOnTray = Scene.Make("PinsOnTray", -5, -1, p.Tray);
		// Four inactive tray pins, one for each pin spot. The picker loop expects the i-th one to
		// turn on as the i-th pin is lifted.
		for (int i = 0; i < 4; i++)
			Scene.Make("PinOnTray", -5, -1, p.PinsOnTray, false);
		DragInjSuck s = syringe.GetComponent<DragInjSuck>();
		(s.Wounds, s.Droper, s.InjectionCollider, s.Pullar, s.Filler) = (wounds, dropper, Scene.Box("Needle", 8, -3.5f, 0.5f, syringe), Scene.Make("Pullar", 8, -3, syringe), Scene.Make("Filler", 8, -4, syringe));
		// A zero y scale makes the filler start empty.
		s.Filler.transform.localScale = new Vector3(1, 0, 1);
		DragEyeDroper d = dropper.GetComponent<DragEyeDroper>();
		(d.Wound, d.Magnifier, d.DropsParticle) = (eyes, magnifier, Scene.Make("Drops", 8, -3, dropper, false));
		magnifier.GetComponent<MagnifierScript>().Pointer = Scene.Box("Pointer", 2, 2);

		// The tissue is held at (0, 1) for 2.5 s, then for 2.5 s more after release. This is
		// expected to destroy the tissue and the water, and to bring the bud in to x = 0.
		Drag(tissue, 2.5f, 0, 1);
		Assert.True(tissue == null && water == null);
		Assert.Equal(0, bud.transform.position.x, 3);

		Drag(bud, 2, 0, 1.5f);
		Assert.True(bud == null && dirt == null);
		Assert.Equal(0, picker.transform.position.x, 3);

		for (int i = 0; i < 4; i++)
		{
			// Pass i picks the pin at x = i - 1.5 (so -1.5, -0.5, 0.5, 1.5) at y = 0.5, then
			// carries it to (-2.15, -1.5), resting 0.5 s at each point.
			Drag(picker, 0.5f, i - 1.5f, 0.5f, -2.15f, -1.5f);
			// The check is skipped on the last pass because the fourth drop is expected to destroy
			// the picker and the tray, which leaves no tray pins to inspect.
			Assert.True(i == 3 || p.PinsOnTray.transform.GetChild(i).gameObject.activeSelf && !pins.transform.GetChild(i).gameObject.activeSelf);
		}
		Assert.True(picker == null && pins == null && p.Tray == null);
		Assert.Equal(0, syringe.transform.position.x, 3);

		for (int i = 0; i < 4; i++)
		{
			// The syringe is held 2.2 s at each wound's x at y = -0.3. A wound counts as treated
			// once its x scale is 0.
			Drag(syringe, 2.2f, wounds.transform.GetChild(i).position.x, -0.3f);
			Assert.Equal(0f, wounds.transform.GetChild(i).localScale.x);
		}
		Assert.True(syringe == null);
		Assert.Equal(0, dropper.transform.position.x, 3);

		// The first drop clears only the left eye, puts the dropper back at (0, -4) and leaves the
		// magnifier at x = 8. The second drop clears the right eye, destroys the dropper and
		// brings the magnifier in.
		Drag(dropper, 3.5f, -1, 1);
		Assert.True(Alpha(eyes, 0) <= 0 && Alpha(eyes, 1) == 1);
		Assert.False(d.DropsParticle.activeSelf);
		Assert.Equal(new Vector3(0, -4, 0).ToString(), dropper.transform.position.ToString());
		Assert.Equal(8f, magnifier.transform.position.x);
		Drag(dropper, 3.5f, 1, 1);
		Assert.True(Alpha(eyes, 1) <= 0 && dropper == null);
		Assert.Equal(0, magnifier.transform.position.x, 3);

		// After the magnifier is dropped at the origin, a further 1.6 s is expected to scale it to
		// 5 and load the MiniGame level.
		Drag(magnifier, 0.5f, 0, 0);
		Scene.Run(1.6f);
		Assert.Equal(5, magnifier.transform.localScale.x, 3);
		Assert.Equal("MiniGame", Player.Level);
	}

	/// <summary>
	/// Registers the object as a prefab with Player and returns it, so a field can be assigned and
	/// registered in one expression.
	/// </summary>
	static GameObject Prefab(GameObject go)
	{
		Player.Prefab(go);
		return go;
	}

	/// <summary>
	/// Builds a mini game with the given germ count and timer seconds, then runs one frame so its
	/// startup spawns the germs before callers read currentGerms.
	/// </summary>
	static MiniGame BuildMiniGame(int germs, float seconds)
	{
		// The four markers give the spawn bounds that the germs are checked against: x in [-1.5,
		// 1.5] and y in [-1, 3].
		Scene.Make("xMin", -1.5f, 0);
		Scene.Make("xMax", 1.5f, 0);
		Scene.Make("yMin", 0, -1);
		Scene.Make("yMax", 0, 3);
		// The large background sits behind everything at z = 5, and TapBG presses on it.
		Scene.Box("BG", size: 20).transform.position = new Vector3(0, 0, 5);
		MiniGame game = Scene.Make("MiniGame").Add<MiniGame>();
		game.Gun = Scene.Box("Gun", 0, -4);
		game.Gun.Add<GunFire>();
		game.fireArea = Scene.Make("FireArea");
		// Both flashes start disabled. Flash reads the gun's flash to tell whether a shot fired.
		Scene.Make("Flash", parent: game.Gun).Add<MeshRenderer>().enabled = false;
		Scene.Make("Flash", parent: game.fireArea).Add<MeshRenderer>().enabled = false;
		game.fire = Prefab(Scene.Box("Fire", size: 0.3f));
		game.fire.tag = "Fire";
		// Each shot lives 0.5 s. The first test expects a shot to exist at 0.35 s and to be gone
		// by 0.55 s.
		game.fire.Add<moveForward>().time = 0.5f;
		game.glassEffect = Prefab(Scene.Make("Glass"));
		GameObject germ = Scene.Box("Germ");
		// A top speed of 0 keeps each germ where it spawned, so the gun can be aimed at its x.
		germ.Add<Germ>().velocidadMax = 0;
		germ.Add<MeshRenderer>();
		germ.Add<AudioSource>();
		// The body starts at x scale 0.2, and the first hit is expected to bring it to 0.1.
		Scene.Make("Body", parent: germ).transform.localScale = new Vector3(0.2f, 1, 1);
		Scene.Make("Face", parent: germ);
		Scene.Make("Bubbles", parent: germ).Add<MeshRenderer>().enabled = false;
		game.Germs = new[] { Prefab(germ) };
		game.maxGerms = germs;
		game.replayButton = Scene.Make("Replay");
		game.TimerClock = Scene.Make("TimerClock");
		Timer timer = game.TimerClock.Add<Timer>();
		(timer.minutes, timer.seconds, timer.timer) = (0, seconds, game.TimerClock.Add<tk2dTextMesh>());
		game.NextButton = Scene.Make("Next", 8, 0);
		game.dirtSounds = new[] { new AudioClip() };
		game.dirtSource = game.gameObject.Add<AudioSource>();
		Player.Frame();
		return game;
	}

	/// <summary>
	/// True while the gun's first child, its flash, is rendered.
	/// </summary>
	static bool Flash(MiniGame game) { return game.Gun.transform.GetChild(0).GetComponent<Renderer>().enabled; }

	static void TapBG()
	{
		// The point (2.8, -2) lies outside the germ spawn bounds, so the tap is meant to land on
		// the background.
		Player.Press(Scene.Screen(new Vector3(2.8f, -2, 0)));
		Player.Release();
		Scene.Run(0.5f);
	}

	/// Two shots at the germ: one released by the gun under it, one by a tap on BG.
	static void Kill(MiniGame game, GameObject germ)
	{
		Scene.Drag(game.Gun, germ.transform.position.x, -4);
		Scene.Run(0.5f);
		TapBG();
	}

	[Fact]
	public void MiniGameShotsShrinkEveryGermThenNextComes()
	{
		Scene.Open("MiniGame");
		RALNELOR.Instance.Asked.Clear();
		MiniGame game = BuildMiniGame(2, 30);
		// Building the scene is expected to request an interstitial as its latest ad call.
		Assert.Equal("Interstitial:Interstitial", RALNELOR.Instance.Asked[^1]);
		Assert.False(game.replayButton.activeSelf);
		Assert.Equal(2, game.currentGerms.Count);
		GameObject first = game.currentGerms[0], last = game.currentGerms[1];
		foreach (GameObject germ in game.currentGerms)
		{
			Assert.InRange(germ.transform.position.x, -1.5f, 1.5f);
			Assert.InRange(germ.transform.position.y, -1, 3);
		}

		// Tapping a germ directly fires nothing: no flash appears and no Fire clone exists.
		Player.Press(Scene.Screen(first.transform.position));
		Player.Release();
		Assert.False(Flash(game));
		Assert.Null(GameObject.Find("Fire(Clone)"));

		// Dragging the gun toward x = 4 is expected to clamp it at 2.61. Releasing after a move
		// over the gun fires one shot.
		Scene.Drag(game.Gun, 4, -4, release: false);
		Assert.Equal(2.61f, game.Gun.transform.position.x);
		Player.Move(Scene.Screen(game.Gun.transform.position));
		Player.Release();
		GameObject shot = GameObject.Find("Fire(Clone)");
		Assert.True(Flash(game));
		Scene.Run(0.35f);
		Assert.False(Flash(game));
		// At 0.35 s the flash is off and the shot is still in flight below y = 6.25. By 0.55 s its
		// 0.5 s lifetime has ended.
		Assert.InRange(shot.transform.position.y, 0, 6.25f);
		Scene.Run(0.2f);
		Assert.True(shot == null);

		Scene.Drag(game.Gun, first.transform.position.x, -4);
		Scene.Run(0.5f);
		Assert.Equal(0.1f, first.transform.GetChild(0).localScale.x, 3);
		TapBG();
		// The second hit on a germ shows its Bubbles child and hides its renderer. It also drops
		// the germ from currentGerms at once and destroys the germ within a second.
		Assert.True(first.transform.GetChild(2).GetComponent<Renderer>().enabled);
		Assert.False(first.GetComponent<Renderer>().enabled);
		Assert.Equal(new[] { last }, game.currentGerms);
		Assert.True(game.TimerClock.activeSelf);
		Scene.Run(1);
		Assert.True(first == null);

		Kill(game, last);
		Assert.Empty(game.currentGerms);
		Assert.False(game.TimerClock.activeSelf);
		Scene.Run(0.5f);
		// With no germs left, the timer hides, and half a second later the Next button is expected
		// at x = 2.33.
		Assert.Equal(2.33f, game.NextButton.transform.position.x, 3);
		game.changeScene();
		Assert.Equal("MouthStitch", Player.Level);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void MiniGameTimerRunsOutIntoReplayUnlessAllGermsAreCleared(bool cleared)
	{
		Player.BuildOrder = new List<string> { "MouthCleaning", "MiniGame", "MouthStitch" };
		Scene.Open("MiniGame");
		MiniGame game = BuildMiniGame(1, 3);
		Scene.Run(0.5f);
		// A 3 s timer reads 00:02 after half a second.
		Assert.Equal("00:02", game.TimerClock.GetComponent<tk2dTextMesh>().text);
		if (cleared)
			Kill(game, game.currentGerms[0]);
		// The loop is capped at 200 frames, so in the cleared case, where no replay button
		// appears, it ends instead of hanging.
		for (int i = 0; i < 200 && !game.replayButton.activeSelf; i++)
			Player.Frame();
		Assert.Equal(!cleared, game.replayButton.activeSelf);
		// Time scale is still 1 at 0.18 s after the check. By 0.22 s it is 0, but only when the
		// time ran out.
		Scene.Run(0.18f);
		Assert.Equal(1f, Time.timeScale);
		Scene.Run(0.04f);
		Assert.Equal(cleared ? 1f : 0f, Time.timeScale);
		Assert.Equal(!cleared, game.TimerClock.activeSelf);
		if (cleared)
			return;
		Assert.Equal("00:00", game.TimerClock.GetComponent<tk2dTextMesh>().text);
		// onReplay is expected to destroy the game and reload MiniGame.
		game.gameObject.SendMessage("onReplay");
		Player.Frame();
		Assert.True(game == null);
		Assert.Equal("MiniGame", Player.Level);
	}

	[Fact]
	public void MouthStitchPinStitchesTheWoundThenBandageWrapsIt()
	{
		Scene.Open("MouthStitch");
		GameObject wound = Scene.Make("Wound"), stitch = Scene.Make("WoundStitchAnim", active: false);
		stitch.Add<AudioSource>();
		DragPin pin = Scene.Box("Pin", 0, -4.45f).Add<DragPin>();
		// The pin's Animator starts off, and the stitch is expected to turn it on.
		pin.gameObject.Add<Animator>().enabled = false;
		(pin.Pointer, pin.WoundStitchAnim, pin.Wound) = (Scene.Box("PinPointer", -1, 2, active: false), stitch, wound);
		DragBandage bandage = Scene.Box("Bandage", 8, -3.98f).Add<DragBandage>();
		(bandage.Pointer, bandage.Bandage) = (Scene.Box("BandagePointer", 0, 1, active: false), Scene.Make("Wrap"));
		(bandage.Baloons, bandage.NextButton) = (Scene.Make("Baloons", active: false), Scene.Make("Next", 8, 0));
		// The wrap starts at zero height and is expected to reach y scale 1 after the bandage
		// drop.
		bandage.Bandage.transform.localScale = new Vector3(1, 0, 1);
		pin.Bandage = bandage.gameObject;

		// Dropping the pin on its pointer at (-1, 2) should start the stitch by 0.6 s and hide the
		// wound by 2.1 s. By 8.1 s the pin is gone, the stitch sound is off and the bandage has
		// slid to x = 0.
		Scene.Drag(pin.gameObject, -1, 2);
		Scene.Run(0.6f);
		Assert.True(pin.GetComponent<Animator>().enabled && stitch.activeSelf);
		Assert.True(wound.activeSelf);
		Scene.Run(1.5f);
		Assert.False(wound.activeSelf);
		Scene.Run(6);
		Assert.True(pin == null);
		Assert.False(stitch.GetComponent<AudioSource>().enabled);
		Assert.Equal(0, bandage.transform.position.x, 3);

		Scene.Drag(bandage.gameObject, 0, 1);
		// The balloons are expected to appear between 2.8 s and 3.1 s after the bandage drop.
		Scene.Run(2.8f);
		Assert.False(bandage.Baloons.activeSelf);
		Scene.Run(0.3f);
		Assert.True(bandage.Baloons.activeSelf);
		Assert.Equal(1, bandage.Bandage.transform.localScale.y, 3);
		Scene.Run(1);
		Assert.Equal(2.33f, bandage.NextButton.transform.position.x, 3);
		Assert.True(bandage == null);
	}
}
