using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// Builds the few objects a flow needs and drives the player as a person would.
static class Scene
{
	/// Empties the world, records the level and puts a main camera at z -10.
	public static void Open(string level = "Test")
	{
		Player.Reset(level);
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
	}

	public static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		go.transform.position = new Vector3(x, y, go.transform.position.z);
		go.SetActive(active);
		return go;
	}

	/// An object with a box collider of the given size at a world point.
	public static GameObject Box(string name, float x = 0, float y = 0, float size = 1, GameObject parent = null, bool active = true)
	{
		GameObject go = Make(name, x, y, parent, active);
		go.AddComponent<BoxCollider>().size = new Vector3(size, size, 1);
		return go;
	}

	public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

	public static Vector2 Screen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

	public static void Click(GameObject go)
	{
		Player.Press(Screen(go.transform.position));
		Player.Release();
	}

	/// Presses on the object, moves to the world point in steps, and releases.
	public static void Drag(GameObject go, float x, float y, int steps = 10, bool release = true)
	{
		Vector3 start = go.transform.position;
		Player.Press(Screen(start));
		for (int i = 1; i <= steps; i++)
			Player.Move(Screen(start + (new Vector3(x, y, start.z) - start) * ((float)i / steps)));
		if (release)
			Player.Release();
	}

	public static void Run(float seconds) { Player.Run(seconds); }
}
