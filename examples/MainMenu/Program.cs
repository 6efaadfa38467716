// The start: a console host that builds the main menu scene on the engine stand-in, then reads
// lines from standard input. A line is a button press (a MainMenu method name, called as the tk2d
// button would call it) or "escape"; after each it runs a few frames and prints what shows.
using System;
using System.Reflection;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Player.BuildOrder.AddRange(new[] { "MainMenu", "SurgerySelection" });
		Player.Reset("MainMenu");
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		new GameObject("Music", typeof(AudioSource), typeof(DontDestoryObject));
		MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		menu.ExitScreen = new GameObject("ExitScreen");
		menu.ExitScreen.SetActive(false);
		menu.SoundOffButton = new GameObject("SoundOffButton");
		menu.MusicButton = new GameObject("MusicButton");
		Player.Run(0.1f);
		Console.WriteLine("Main menu. Type a button (Soundoff, SoundOn, ShowRateUs, ShowMoreFun, onPlayClick, onExitClick) or escape.");
		Show(menu);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
				continue;
			if (line.Equals("escape", StringComparison.OrdinalIgnoreCase))
				Player.Key(KeyCode.Escape);
			else
			{
				MethodInfo button = typeof(MainMenu).GetMethod(line, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
				if (button == null)
				{
					Console.WriteLine("no such button: " + line);
					continue;
				}
				button.Invoke(menu, null);
			}
			Player.Run(0.1f);
			Show(menu);
			if (Player.HasQuit || Player.Level != "MainMenu")
				break;
		}
	}

	static void Show(MainMenu menu)
	{
		if (Player.OpenedURL != null)
			Console.WriteLine("opened URL: " + Player.OpenedURL);
		Player.OpenedURL = null;
		if (Player.HasQuit)
			Console.WriteLine("quit");
		else if (Player.Level != "MainMenu")
			Console.WriteLine("level loaded: " + Player.Level);
		else
		{
			bool muted = GameObject.Find("Music").GetComponent<AudioSource>().mute;
			Console.WriteLine("exit screen: " + (menu.ExitScreen.activeSelf ? "shown" : "hidden")
				+ ", sound button: " + (menu.SoundOffButton.activeSelf ? "sound off" : "music on")
				+ ", music: " + (muted ? "muted" : "playing"));
		}
	}
}
