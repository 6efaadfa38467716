/*
 * Plays the check-up scene, in which seven tools (thermometer, stethoscope, blood-pressure cuff,
 * cotton, injection, mask and electrodes) are chained by their scripts' fields, each bringing on
 * the next. The tests check where tools and machines move as time runs. Build wires the whole
 * scene into the fixture's fields for the given character and brain or kidney flags, and every
 * test calls it first. Drop presses on a tool, moves it in ten steps onto a pointer and releases
 * it; At compares positions to two decimal places.
 */
using UnityEngine;
using Xunit;

public class CheckUpTests
{
	/// <summary>
	/// Rebuilt by Build; xUnit makes a new instance for each test, so tests don't share them.
	/// </summary>
	GameObject thermo, thermoAnim, stetho, heartMachine, bp, bpMachine, cotton, effect, inj, mask, oxyMachine, oxi, screen, offButton, brainEl, kidneyEl, brainX, kidneyX, next, balloons;
	GameObject[] pointers = new GameObject[7];

	/// <summary>
	/// Tools wait on the tray at x = -8 unless given another x, each with a ScaleTo that the return
	/// test expects on.
	/// </summary>
	static GameObject Tool<T>(string name, float y, float x = -8) where T : MonoBehaviour
	{
		GameObject go = Scene.Box(name, x, y);
		go.Add<ScaleTo>();
		return go.Add<T>().gameObject;
	}

	static GameObject Holder(string name, float x, bool active, params string[] children)
	{
		GameObject go = Scene.Make(name, x, 0, active: active);
		foreach (string child in children)
			Scene.Make(child, parent: go);
		return go;
	}

	void Build(int character, bool brain, bool kidney)
	{
		Scene.Open("CheckUp");
		GameManager gm = GameManager.Instance;
		gm.characterID = character;
		gm.isBrain = brain;
		gm.isKidney = kidney;
		for (int i = 0; i < 7; i++)
			pointers[i] = Scene.Box("Pointer" + i, 0.3f, 1, active: false);
		thermo = Tool<DragThermometer>("Thermometer", -4.1f, 0);
		stetho = Tool<StethoScript>("Stethoscope", -4.39f);
		bp = Tool<DragBpMachine>("BpTool", -4.14f);
		bp.Add<MeshRenderer>();
		cotton = Tool<DragDetol>("Cotton", -4.1f);
		cotton.Add<AudioSource>();
		inj = Tool<DragInjection>("Injection", -4.14f);
		inj.Add<AudioSource>();
		mask = Tool<DragMask>("Mask", -3.81f);
		brainEl = Tool<ElectrodeScript>("BrainElectrode", -4.39f);
		kidneyEl = Tool<ElectrodeScript>("KidneyElectrode", -4.39f);

		DragThermometer t = thermo.GetComponent<DragThermometer>();
		t.ThermoCollider = thermo;
		t.ThermoAnim = thermoAnim = Scene.Make("ThermoAnim", active: false);
		t.Pointer = pointers[0];
		t.StethoScop = stetho;

		StethoScript s = stetho.GetComponent<StethoScript>();
		s.BPMachine = bp;
		s.StethoMachine = heartMachine = Holder("StethoMachine", 8, true, "Heart");
		// The heart's sound starts disabled; the full run expects it on 0.9 s after the
		// stethoscope lands.
		heartMachine.transform.GetChild(0).gameObject.Add<AudioSource>().enabled = false;
		s.StethoPoint = pointers[1];

		DragBpMachine b = bp.GetComponent<DragBpMachine>();
		b.BpMachine = bpMachine = Holder("BpMachine", 0, false, "Dial", "Pump", "Arm");
		bpMachine.transform.GetChild(0).gameObject.Add<Animator>().enabled = false;
		bpMachine.transform.GetChild(1).gameObject.Add<AudioSource>();
		for (int i = 0; i < 3; i++)
			Scene.Make("" + i, parent: bpMachine.transform.GetChild(2).gameObject, active: false);
		b.Cotton = cotton;
		b.Pointer = pointers[2];

		DragDetol d = cotton.GetComponent<DragDetol>();
		d.isCheckUp = true;
		d.DetCollider = cotton;
		d.CottonEffect = effect = Scene.Box("CottonEffect", 0.6f, 0.4f);
		// The effect starts fully transparent; rubbing must bring its alpha to 1 and the injection
		// fade it to 0 or below.
		effect.Add<tk2dSprite>().color = new Color(1, 1, 1, 0);
		d.Pointer = pointers[3];
		d.Injection = inj;

		DragInjection n = inj.GetComponent<DragInjection>();
		n.InjectionCollider = inj;
		n.Pullar = Scene.Make("Pullar", parent: inj);
		n.Filler = Scene.Make("Filler", parent: inj);
		n.Pointer = pointers[4];
		n.DetEffect = effect;
		n.Mask = mask;

		DragMask m = mask.GetComponent<DragMask>();
		m.MaskCollider = mask;
		m.OxyMachine = oxyMachine = Scene.Make("OxyMachine", 8, -2);
		m.Pointer = pointers[5];

		oxi = Scene.Box("OxiButton", 8, -2, parent: oxyMachine);
		oxi.Add<AudioSource>().enabled = false;
		OxiScript o = oxi.Add<OxiScript>();
		o.OxiScreen = screen = Holder("OxiScreen", 0, true, "0", "1", "Wave");
		// The Wave child starts off and comes on when the oxi button is clicked.
		screen.transform.GetChild(2).gameObject.SetActive(false);
		screen.transform.GetChild(2).gameObject.Add<AudioSource>();
		o.OxiMask = mask;
		o.OffButton = offButton = Scene.Make("OffButton", active: false);
		o.BrainElectrode = brainEl;
		o.KidneyElectrode = kidneyEl;
		o.Next = next = Scene.Make("Next", 8, 4);
		o.Baloons = balloons = Scene.Make("Balloons", active: false);

		brainX = Holder("XrayMachine", 0, false, "Dot");
		kidneyX = Holder("KidneyXrayMachine", 0, false, "Dot");
		// Both electrodes share pointer 6, both X-ray machines, the next button and the balloons;
		// which machine is used follows the brain flag in GameManager.
		foreach (GameObject el in new[] { brainEl, kidneyEl })
		{
			ElectrodeScript e = el.GetComponent<ElectrodeScript>();
			e.XrayMachine = brainX;
			e.KidneyXrayMachine = kidneyX;
			e.Pointer = pointers[6];
			e.Next = next;
			e.Baloons = balloons;
		}
	}

	static void Drop(GameObject tool, GameObject pointer)
	{
		Vector3 start = tool.transform.position;
		Player.Press(Scene.Screen(start));
		Vector3 end = pointer.transform.position;
		// i / 10f reaches exactly 1, so the last move lands on the pointer's own position.
		for (int i = 1; i <= 10; i++)
			Player.Move(Scene.Screen(start + (end - start) * (i / 10f)));
		Player.Release();
	}

	/// <summary>
	/// NaN as y means only x is checked; both use 2 decimal places.
	/// </summary>
	static void At(GameObject go, float x, float y = float.NaN)
	{
		Assert.Equal(x, go.transform.position.x, 2);
		if (!float.IsNaN(y))
			Assert.Equal(y, go.transform.position.y, 2);
	}

	[Fact]
	public void CheckUpRunsFromThermometerToBalloons()
	{
		Build(0, true, false);
		// The thermometer starts at x = 0, the only tool not on the tray.
		Drop(thermo, pointers[0]);
		Assert.True(thermoAnim.activeSelf);
		Scene.Run(4.1f);
		Assert.False(thermoAnim.activeSelf);
		At(thermo, -8);
		At(stetho, 0);

		Drop(stetho, pointers[1]);
		At(stetho, 0.76f, -0.78f);
		Scene.Run(0.9f);
		At(heartMachine, 2);
		Assert.True(heartMachine.transform.GetChild(0).GetComponent<AudioSource>().enabled);
		Scene.Run(6);
		Assert.False(stetho.activeSelf);
		At(heartMachine, 5);
		At(bp, 0);

		Drop(bp, pointers[2]);
		Assert.True(bpMachine.transform.GetChild(2).GetChild(0).gameObject.activeSelf);
		Assert.False(bp.GetComponent<MeshRenderer>().enabled);
		bp.GetComponent<DragBpMachine>().ShowBpAnim();
		Assert.True(bpMachine.transform.GetChild(0).GetComponent<Animator>().enabled);
		Scene.Run(5.5f);
		Assert.False(bpMachine.activeSelf);
		At(bp, -8);
		At(cotton, 0);

		Player.Press(Scene.Screen(cotton.transform.position));
		// 210 moves swing 0.2 back and forth over the effect's point; this rubbing must make it
		// opaque and remove the DragDetol script.
		for (int i = 0; i < 210; i++)
			Player.Move(Scene.Screen(effect.transform.position + new Vector3(i % 2 * 0.2f, 0, 0)));
		Player.Release();
		Assert.Equal(1, effect.GetComponent<tk2dSprite>().color.a, 2);
		Assert.Null(cotton.GetComponent<DragDetol>());
		Scene.Run(0.5f);
		At(inj, 0);
		At(cotton, -8);

		Drop(inj, pointers[4]);
		Scene.Run(4.5f);
		Assert.True(effect.GetComponent<tk2dSprite>().color.a <= 0);
		At(inj, -8);
		At(mask, 0);

		Drop(mask, pointers[5]);
		At(mask, 0.12f, 1.48f);
		Scene.Run(1);
		At(oxyMachine, -1.76f);

		Scene.Click(oxi);
		Assert.True(offButton.activeSelf);
		Assert.True(screen.transform.GetChild(2).gameObject.activeSelf);
		Scene.Run(5);
		At(mask, -8);
		At(screen, -8);
		At(brainEl, 0);

		Drop(brainEl, pointers[6]);
		Scene.Run(5.9f);
		Assert.True(balloons.activeSelf);
		Scene.Run(1);
		At(next, 2.33f);
		At(brainX, -10);
		Assert.False(brainEl.activeSelf);
		Assert.Equal("collide|collide", string.Join("|", Player.Log));
	}

	[Theory]
	[InlineData(0, 0, -4.1f)]
	[InlineData(1, 0, -4.39f)]
	[InlineData(2, 0, -4.14f)]
	[InlineData(3, 0, -4.1026f)]
	[InlineData(4, 0, -4.14f)]
	[InlineData(5, -0.1751425f, -3.81f)]
	[InlineData(6, 0, -4.39f)]
	public void ToolReleasedOffItsPointerGoesBackToItsTraySpotPulsing(int tool, float x, float y)
	{
		Build(0, true, false);
		// The index picks both the tool and pointers[tool], pairing each tool with its own
		// pointer.
		GameObject go = new[] { thermo, stetho, bp, cotton, inj, mask, brainEl }[tool];
		go.transform.position = new Vector3(-1, -4, 0);
		// Held, not released, so the pointer shown while dragging can be checked first.
		Scene.Drag(go, 2.5f, -3.2f, release: false);
		Assert.True(pointers[tool].activeSelf);
		Player.Release();
		Scene.Run(0.5f);
		// Within 0.5 s of release the tool is back at the x and y given by the data, pulsing.
		At(go, x, y);
		Assert.True(go.GetComponent<ScaleTo>().enabled);
		Assert.False(pointers[tool].activeSelf);
	}

	[Theory]
	[InlineData(true, false)]
	[InlineData(false, true)]
	[InlineData(false, false)]
	public void OxygenRoutesToBrainOrKidneyElectrodeOrFinishes(bool brain, bool kidney)
	{
		Build(0, brain, kidney);
		// Placed where the mask step leaves the machine in the full run, so the click can be
		// tested alone.
		oxyMachine.transform.position = new Vector3(-1.76f, -2, 0);
		Scene.Click(oxi);
		Assert.False(oxi.activeSelf);
		Scene.Run(3.6f);
		Assert.False(screen.transform.GetChild(2).GetComponent<AudioSource>().enabled);
		At(brainEl, brain ? 0 : -8);
		At(kidneyEl, kidney ? 0 : -8);
		// With neither flag the balloons show and next moves to 2.33; otherwise the matching
		// electrode comes to x = 0 and next stays at 8.
		Assert.Equal(!brain && !kidney, balloons.activeSelf);
		At(next, brain || kidney ? 8 : 2.33f);
	}

	[Theory]
	[InlineData(0, -1.17f, -0.38f, 0.19f)]
	[InlineData(1, 0.6f, 0.4f, -0.09f)]
	public void CharacterOneKeepsItsCottonSpotAndNeedlePlace(int character, float ex, float ey, float needle)
	{
		Build(character, false, false);
		cotton.transform.position = new Vector3(-2, -4, 0);
		// A short drag of the cotton; the effect and its pointer must then sit at the spot for the
		// given character.
		Scene.Drag(cotton, -2, -3.5f);
		At(effect, ex, ey);
		At(pointers[3], ex, ey);
		inj.transform.position = new Vector3(1.5f, -4, 0);
		Drop(inj, pointers[4]);
		// 1.05 s after the drop the needle stands at the character's x and y = 0.47.
		Scene.Run(1.05f);
		At(inj, needle, 0.47f);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ElectrodeUsesBrainOrKidneyPointerAndMachine(bool brain)
	{
		Build(0, brain, !brain);
		GameObject el = brain ? brainEl : kidneyEl, machine = brain ? brainX : kidneyX;
		el.transform.position = new Vector3(0, -4.39f, 0);
		Drop(el, pointers[6]);
		// Pointer 6 moves up to y = 2.94 for the brain and down to -1.97 for the kidney, and only
		// the matching X-ray machine turns on.
		At(pointers[6], 0.08f, brain ? 2.94f : -1.97f);
		At(el, brain ? -0.15f : 0, brain ? 2.39f : -2.77f);
		Assert.True(machine.activeSelf);
		Assert.False((brain ? kidneyX : brainX).activeSelf);
		Scene.Run(1);
		// A second later the machine's first child is scaled past 1.1.
		Assert.True(machine.transform.GetChild(0).localScale.x > 1.1f);
	}
}
