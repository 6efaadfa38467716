// Stand-in for Unity's Input, Time, Application, PlayerPrefs, Debug and WaitForSeconds. Input is
// fed and time advanced by Player; LoadLevel, OpenURL and Quit are recorded there.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Vector3 pointer;
		internal static bool held;
		internal static bool pressedThisFrame;
		internal static KeyCode keyThisFrame;

		public static Vector3 mousePosition { get { return pointer; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressedThisFrame; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyThisFrame; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		/// The index of the level in the build order the host gave.
		public static int loadedLevel { get { return Player.LevelIndex; } }

		public static void LoadLevel(string name) { Player.Load(name); }
		public static void LoadLevel(int index) { Player.Load(index >= 0 && index < Player.BuildOrder.Count ? Player.BuildOrder[index] : null); }
		public static void OpenURL(string url) { Player.OpenedURL = url; }
		public static void Quit() { Player.HasQuit = true; }
	}

	/// Kept in memory for the run, as the device would keep it on disk.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Player.Log.Add(message == null ? "Null" : message.ToString()); }
		internal static void LogError(string message) { Player.Log.Add("Error: " + message); }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
