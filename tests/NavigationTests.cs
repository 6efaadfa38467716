/*
 * Opens each menu and story scene with only the objects its script reads, runs a frame, and checks
 * the level it loads, the flags it sets in GameManager and which children it shows or enables. Row
 * builds numbered child rows that the tests index through Child, and Build attaches a script
 * chosen by Type so one theory can cover several scenes. Expected patterns are strings of '1' and
 * '0', one character per child in order. Fields are wired before Player.Frame because the scripts
 * read them on their first frame.
 */
using System;
using Firebase.Analytics;
using UnityEngine;
using Xunit;

public class NavigationTests
{
	static GameObject Row(string name, int count, bool active = true)
	{
		GameObject row = Scene.Make(name);
		// Child i is named by its index and placed at x = i, so its child index matches its
		// creation order.
		for (int i = 0; i < count; i++)
			Scene.Make(i.ToString(), i, 0, row, active);
		return row;
	}

	static GameObject Child(GameObject go, int i) { return go.transform.GetChild(i).gameObject; }

	static GameObject Build(Type script)
	{
		// The scene opened carries the script's type name, which matches the scene names these
		// scripts belong to.
		Scene.Open(script.Name);
		GameObject go = Scene.Make(script.Name);
		go.AddComponent(script);
		return go;
	}

	[Fact]
	public void LoadingScreenGrowsItsBarThenHides()
	{
		Scene.Open("SurgerySelection");
		GameObject loading = Scene.Make("Loading");
		GameObject bar = Scene.Make("Bar", 0, 0, loading);
		bar.transform.localScale = new Vector3(0, 1, 1);
		loading.Add<LoadingScreen>();
		// The bar is expected at about half width (one decimal place) after 1.5 s, and at full
		// width by 3.1 s, when the loading object hides.
		Scene.Run(1.5f);
		Assert.Equal(0.5f, bar.transform.localScale.x, 1);
		Assert.True(loading.activeSelf);
		Scene.Run(1.6f);
		Assert.Equal(1f, bar.transform.localScale.x);
		Assert.False(loading.activeSelf);
	}

	static SurgerySelection BuildSurgerySelection(int surgeryCount)
	{
		// SurgeryCount is written before the scene opens, so the startup frame reads it when
		// setting locks and buttons.
		PlayerPrefs.SetInt("SurgeryCount", surgeryCount);
		Scene.Open("SurgerySelection");
		SurgerySelection selection = Scene.Make("SurgerySelection").Add<SurgerySelection>();
		selection.Locks = Row("Locks", 2);
		selection.Buttons = Row("Buttons", 3);
		for (int i = 0; i < 3; i++)
			Child(selection.Buttons, i).Add<tk2dButton>().enabled = i == 0;
		Player.Frame();
		return selection;
	}

	[Fact]
	public void SurgerySelectionSetsOneFlagAndLoadsCharacterSelection()
	{
		RALNELOR.Instance.Asked.Clear();
		BuildSurgerySelection(0);
		Assert.Equal(new[] { "Interstitial:Interstitial" }, RALNELOR.Instance.Asked);
		GameManager gm = GameManager.Instance;
		foreach (var (button, kidney, tonsils, brain) in new[] {
			("onKidneyButton", true, false, false), ("onTonsilsButton", false, true, false), ("onBrainButton", false, false, true) })
		{
			// All three flags are set true first, so each check shows that its button clears the
			// other two.
			gm.isKidney = gm.isTonsils = gm.isBrain = true;
			BuildSurgerySelection(0).gameObject.SendMessage(button);
			Assert.Equal((kidney, tonsils, brain), (gm.isKidney, gm.isTonsils, gm.isBrain));
			Assert.Equal("CharacterSelection", Player.Level);
		}
		BuildSurgerySelection(0);
		Player.Key(KeyCode.Escape);
		Assert.Equal("MainMenu", Player.Level);
	}

	/// <summary>
	/// Each count unlocks one more surgery. For example, count 1 hides the first lock and enables
	/// the second button, giving locks "01" and buttons "110".
	/// </summary>
	[Theory]
	[InlineData(0, "11", "100")]
	[InlineData(1, "01", "110")]
	[InlineData(2, "00", "111")]
	public void SurgerySelectionUnlocksBySurgeryCount(int count, string locks, string buttons)
	{
		SurgerySelection selection = BuildSurgerySelection(count);
		for (int i = 0; i < 2; i++)
			Assert.Equal(locks[i] == '1', Child(selection.Locks, i).activeSelf);
		for (int i = 0; i < 3; i++)
			Assert.Equal(buttons[i] == '1', Child(selection.Buttons, i).GetComponent<tk2dButton>().enabled);
	}

	static CharacterSelection BuildCharacterSelection()
	{
		Scene.Open("CharacterSelection");
		CharacterSelection selection = Scene.Make("CharacterSelection").Add<CharacterSelection>();
		selection.Characters = Row("Characters", 3);
		selection.NextButton = Scene.Make("Next", 6);
		Player.Frame();
		return selection;
	}

	[Fact]
	public void CharacterSelectionBringsTheChosenOneAndNext()
	{
		CharacterSelection selection = BuildCharacterSelection();
		// This button row exists only to supply a child at index 1, which is expected to become
		// characterID 1.
		selection.onButtonClick(Child(Row("Buttons", 3), 1));
		Scene.Run(0.5f);
		Assert.Equal(1, GameManager.Instance.characterID);
		// After 0.5 s the unchosen characters sit at x = -6 and the chosen one at -0.74, with Next
		// slid in to 2.33.
		Assert.Equal(-6f, Child(selection.Characters, 0).transform.position.x, 3);
		Assert.Equal(-0.74f, Child(selection.Characters, 1).transform.position.x, 3);
		Assert.Equal(-6f, Child(selection.Characters, 2).transform.position.x, 3);
		Assert.Equal(2.33f, selection.NextButton.transform.position.x, 3);
		selection.onBackClick();
		Assert.Equal("SurgerySelection", Player.Level);
	}

	/// <summary>
	/// Brain takes precedence over tonsils, and when both are false the kidney story loads.
	/// </summary>
	[Theory]
	[InlineData(true, true, "BrainStory")]
	[InlineData(false, true, "TonsilsStory")]
	[InlineData(false, false, "KidneyStory")]
	public void CharacterSelectionNextLoadsTheStoryByFlag(bool brain, bool tonsils, string story)
	{
		GameManager.Instance.isBrain = brain;
		GameManager.Instance.isTonsils = tonsils;
		GameManager.Instance.isKidney = false;
		BuildCharacterSelection().onNextClick();
		Assert.Equal(story, Player.Level);
	}

	[Theory]
	[InlineData(typeof(BrainStory))]
	[InlineData(typeof(TonsilsStory))]
	[InlineData(typeof(KidneyStory))]
	public void StoryShowsThePatientAndMovesOn(Type story)
	{
		GameManager.Instance.characterID = 2;
		GameObject go = Build(story);
		GameObject characters = Row("Characters", 3, false);
		// Characters is set by reflection because each story type declares its own field of that
		// name.
		story.GetField("Characters").SetValue(go.GetComponent(story), characters);
		Player.Frame();
		for (int i = 0; i < 3; i++)
			Assert.Equal(i == 2, Child(characters, i).activeSelf);
		go.SendMessage("onNextClick");
		Assert.Equal("CheckUp", Player.Level);
		go.SendMessage("onBackClick");
		Assert.Equal("CharacterSelection", Player.Level);
	}

	static GameObject Stage(string name)
	{
		GameObject stage = Scene.Make(name);
		stage.Add<ScaleUpDown>().enabled = false;
		GameObject lockIcon = Scene.Box("Lock", 0, 0, 1, stage);
		lockIcon.GetComponent<BoxCollider>().enabled = false;
		lockIcon.Add<MeshRenderer>().enabled = false;
		return stage;
	}

	static StageSelection BuildStageSelection(int progress)
	{
		// Progress is written before the scene opens so the startup frame can read it.
		GameManager.Instance.SaveplayerPrefs = progress;
		Player.BuildOrder.Clear();
		Player.BuildOrder.AddRange(new[] { "MainMenu", "LevelSelection", "StageSelection" });
		Scene.Open("StageSelection");
		StageSelection stages = Scene.Make("StageSelection").Add<StageSelection>();
		stages.LockStage_One = Stage("One");
		stages.LockStage_Two = Stage("Two");
		stages.LockStage_Three = Stage("Three");
		Player.Frame();
		return stages;
	}

	[Fact]
	public void StageSelectionPicksTheStageOrGoesBack()
	{
		StageSelection stages = BuildStageSelection(0);
		stages.changeScene();
		Assert.Equal("LevelSelection", Player.Level);
		foreach (var (button, stage, level) in new[] { ("checkUp", 1, "CheckUpBone"), ("Cleaning", 2, "RibsCuttingScene"), ("replace", 3, "RibsCuttingScene") })
		{
			GameManager.Instance.StageSelected = 0;
			stages.gameObject.SendMessage(button);
			Assert.Equal(stage, GameManager.Instance.StageSelected);
			Assert.Equal(level, Player.Level);
		}
	}

	/// <summary>
	/// Progress 0 pulses only stage one and shows both lock icons. Progress 1 pulses stage two,
	/// hides its lock and enables its collider. Progress 2 hides both locks with only the third
	/// collider on. Progress 5 pulses none and enables both colliders.
	/// </summary>
	[Theory]
	[InlineData(0, "100", "11", "00")]
	[InlineData(1, "010", "01", "10")]
	[InlineData(2, "001", "00", "01")]
	[InlineData(5, "000", "00", "11")]
	public void StageSelectionLocksFollowSavedProgress(int progress, string pulses, string renderers, string colliders)
	{
		StageSelection s = BuildStageSelection(progress);
		GameObject[] stages = { s.LockStage_One, s.LockStage_Two, s.LockStage_Three };
		for (int i = 0; i < 3; i++)
			Assert.Equal(pulses[i] == '1', stages[i].GetComponent<ScaleUpDown>().enabled);
		for (int i = 0; i < 2; i++)
		{
			Assert.Equal(renderers[i] == '1', Child(stages[i + 1], 0).GetComponent<MeshRenderer>().enabled);
			Assert.Equal(colliders[i] == '1', Child(stages[i + 1], 0).GetComponent<BoxCollider>().enabled);
		}
	}

	[Fact]
	public void LastSceneShowsThePatientPopUpAndLinks()
	{
		GameManager.Instance.characterID = 1;
		RALNELOR.Instance.Asked.Clear();
		Scene.Open("LastScene");
		LastScene last = Scene.Make("LastScene").Add<LastScene>();
		last.Characters = Row("Characters", 3, false);
		last.PopUp = Scene.Make("PopUp", active: false);
		Player.Frame();
		// The startup frame makes a single cross-promotion request and logs HappyFaceScene.
		Assert.Equal(new[] { "CrossPromotion:CP" }, RALNELOR.Instance.Asked);
		Assert.Equal("HappyFaceScene", FirebaseAnalytics.Events[^1]);
		for (int i = 0; i < 3; i++)
			Assert.Equal(i == 1, Child(last.Characters, i).activeSelf);

		// Escape leaves the closed pop-up closed, and closes it when it is open.
		Player.Key(KeyCode.Escape);
		Assert.False(last.PopUp.activeSelf);
		last.showPopUp();
		Assert.True(last.PopUp.activeSelf);
		Player.Key(KeyCode.Escape);
		Assert.False(last.PopUp.activeSelf);

		last.ShowMoreFun();
		Assert.Equal(DMAD.Instance.ShowMoreFun(), Player.OpenedURL);
		last.ShowRateUs();
		Assert.Equal(DMAD.Instance.ShowRateUs(), Player.OpenedURL);
		last.Share();
		Assert.EndsWith("/samplestudio", Player.OpenedURL);
		last.onNextSurgery();
		Assert.Equal("SurgerySelection", Player.Level);
	}

	/// <summary>
	/// Each row gives the event the script logs on its first frame and the levels its back and next
	/// handlers load.
	/// </summary>
	[Theory]
	[InlineData(typeof(TonsilsRemoceScene), "TonsilsRemoveScene", "Operation", "TonsilsRemoveScene")]
	[InlineData(typeof(MouthOperationScene), "MouthCleaningScene", "CheckUp", "LastScene")]
	[InlineData(typeof(MouthScript), "MouthStitch", "TonsilsRemoveScene", "LastScene")]
	public void TonsilsScenesLogAndNavigate(Type script, string logged, string back, string next)
	{
		GameObject go = Build(script);
		Player.Frame();
		Assert.Equal(logged, FirebaseAnalytics.Events[^1]);
		go.SendMessage("onBackClick");
		Assert.Equal(back, Player.Level);
		go.SendMessage("onNextClick");
		Assert.Equal(next, Player.Level);
	}

	/// <summary>
	/// Next raises SurgeryCount to 2 when it is lower, and leaves 5 unchanged.
	/// </summary>
	[Theory]
	[InlineData(0, 2)]
	[InlineData(5, 5)]
	public void MouthScriptNextRaisesSurgeryCountNeverLowers(int before, int after)
	{
		PlayerPrefs.SetInt("SurgeryCount", before);
		Build(typeof(MouthScript)).SendMessage("onNextClick");
		Assert.Equal(after, PlayerPrefs.GetInt("SurgeryCount"));
		Assert.Equal("LastScene", Player.Level);
	}
}
