/*
 * Drives a built main menu through one session and checks what it toggles: the sound buttons and
 * the music source's mute flag, the exit screen on Escape, the opened links, quitting, and the
 * load of the surgery selection. BuildMainMenu wires the fields the menu reads, so it runs after
 * the scene opens and before the first frame.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	static MainMenu BuildMainMenu(out GameObject music)
	{
		// The music object carries DontDestoryObject; the second half expects it to outlive the
		// level load while a later duplicate is destroyed, so the mute set here persists.
		music = new GameObject("Music", typeof(AudioSource), typeof(DontDestoryObject));
		MainMenu menu = Scene.Make("MainMenu").Add<MainMenu>();
		menu.ExitScreen = Scene.Make("ExitScreen", active: false);
		menu.SoundOffButton = Scene.Make("SoundOffButton");
		menu.MusicButton = Scene.Make("MusicButton");
		return menu;
	}

	[Fact]
	public void MainMenuSwapsSoundEscapesAndLoadsSurgerySelection()
	{
		Scene.Open("MainMenu");
		MainMenu menu = BuildMainMenu(out GameObject music);
		// The first frame runs the menu's startup, which is expected to log the MainMenu event and
		// show only the music button.
		Player.Frame();
		Assert.True(DMAD.Instance.CustomMoreFunShown);
		Assert.Equal("MainMenu", Firebase.Analytics.FirebaseAnalytics.Events[^1]);
		Assert.True(menu.MusicButton.activeSelf);
		Assert.False(menu.SoundOffButton.activeSelf);

		menu.Soundoff();
		Assert.True(music.GetComponent<AudioSource>().mute);
		Assert.True(menu.SoundOffButton.activeSelf);
		Assert.False(menu.MusicButton.activeSelf);

		Player.Key(KeyCode.Escape);
		Assert.True(menu.ExitScreen.activeSelf);
		Player.Key(KeyCode.Escape);
		Assert.False(menu.ExitScreen.activeSelf);

		menu.ShowRateUs();
		Assert.Equal(DMAD.Instance.ShowRateUs(), Player.OpenedURL);
		menu.ShowMoreFun();
		Assert.Equal(DMAD.Instance.ShowMoreFun(), Player.OpenedURL);
		menu.onExitClick();
		Assert.True(Player.HasQuit);

		menu.onPlayClick();
		Player.Frame();
		Assert.False(DMAD.Instance.CustomMoreFunShown);
		Assert.Equal("SurgerySelection", Player.Level);
		// Unity's overloaded == reports a destroyed object as null, so this checks that the level
		// load tore down the menu while the music object survived.
		Assert.True(menu == null);
		Assert.True(music != null);

		// Back in the menu, a second Music is destroyed and the first keeps its mute state.
		Application.LoadLevel("MainMenu");
		Player.Frame();
		menu = BuildMainMenu(out GameObject second);
		Player.Frame();
		Assert.True(second == null);
		Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().mute);
		Assert.True(menu.SoundOffButton.activeSelf);
		menu.SoundOn();
		Assert.False(music.GetComponent<AudioSource>().mute);
		Assert.True(menu.MusicButton.activeSelf);
	}
}
