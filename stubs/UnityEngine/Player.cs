// Stand-in for the Unity player: the host side of the engine stand-in. The host (the start, a
// test) builds a scene's objects itself and then plays it with these members:
//   Reset(level)        empties the world and records the level being built, by name
//   BuildOrder          the levels' names in build order (Application.loadedLevel indexes it)
//   Prefab(go)          keeps an object out of the scene, for Instantiate to copy in
//   Frame(), Run(s)     runs one frame, or s seconds of frames, at a fixed step of 1/60 s
//   Press(p), Move(p), Release()   the mouse at a screen point (pixels, origin bottom left)
//   Key(k)              a key pressed for one frame
// and reads back what the player shows: Level, OpenedURL, HasQuit and Log.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Player
	{
		public const float Step = 1f / 60;

		public static List<string> BuildOrder = new List<string>();
		public static string Level { get; private set; }
		internal static int LevelIndex { get; private set; }
		public static string OpenedURL { get; set; }
		public static bool HasQuit { get; internal set; }
		public static readonly List<string> Log = new List<string>();

		public static void Reset(string level)
		{
			World.Clear();
			Log.Clear();
			OpenedURL = null;
			HasQuit = false;
			Time.timeScale = 1;
			// Random always starts from seed 1 after a Reset, so runs repeat; Unity seeds it
			// differently on each run.
			Random.source = new System.Random(1);
			Input.held = false;
			Record(level);
		}

		public static void Prefab(GameObject go)
		{
			go.prefab = true;
			World.Refresh(go);
		}

		public static void Frame() { World.Frame(); }

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
				World.Frame();
		}

		public static void Press(Vector2 screenPoint)
		{
			Input.pointer = screenPoint;
			Input.held = true;
			Input.pressedThisFrame = true;
			World.Frame();
		}

		public static void Move(Vector2 screenPoint)
		{
			Input.pointer = screenPoint;
			World.Frame();
		}

		public static void Release()
		{
			Input.held = false;
			World.Frame();
		}

		public static void Key(KeyCode key)
		{
			Input.keyThisFrame = key;
			World.Frame();
		}

		static void Record(string level)
		{
			Level = level;
			LevelIndex = BuildOrder.IndexOf(level);
		}

		internal static void Load(string level)
		{
			// The new level's objects are not built: at the end of the frame only the root objects
			// not kept are removed, unlike Unity, which also loads the level's own scene.
			Record(level);
			World.loading = true;
		}
	}

	/// The scene's objects and the frame loop: triggers, mouse, Start and Update, Invokes,
	/// coroutines, then Destroy and level loads at the end of the frame.
	static class World
	{
		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float repeat;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public int resumeFrame;
		}

		const double Epsilon = 1e-6;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static GameObject mouseTarget;
		static double now;
		static int frame;
		internal static bool loading;

		internal static void Clear()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed)
					Remove(go);
			objects.Clear();
			invocations.Clear();
			routines.Clear();
			doomed.Clear();
			touching.Clear();
			mouseTarget = null;
			loading = false;
		}

		internal static void Add(GameObject go) { objects.Add(go); }

		internal static List<GameObject> Objects() { return objects.FindAll(go => !go.destroyed && !go.transform.root.gameObject.prefab); }

		/// Runs Awake, OnEnable and OnDisable for the object and its children as their state changes.
		internal static void Refresh(GameObject go)
		{
			if (go.destroyed)
				return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is Behaviour b) || b.destroyed)
					continue;
				if (active && !b.awoken)
				{
					b.awoken = true;
					Messages.Call(b, "Awake", null);
				}
				bool now = active && b.enabled && !b.destroyed;
				if (now != b.live)
				{
					b.live = now;
					b.Live(now);
					Messages.Call(b, now ? "OnEnable" : "OnDisable", null);
				}
				if (!active)
					routines.RemoveAll(r => r.owner == b);
			}
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		internal static bool Send(GameObject go, string message, object argument)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= Messages.Call(c, message, argument);
			return received;
		}

		internal static GameObject Clone(GameObject source, Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, parent, map, source.name + "(Clone)");
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform))
					for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (var field in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
							if (field.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped))
								field.SetValue(c, mapped);
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map, string name)
		{
			GameObject copy = new GameObject(name, source.transform is RectTransform);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.active = source.active;
			copy.transform.CopyFrom(source.transform);
			if (parent != null)
				copy.transform.SetParent(parent, false);
			objects.Add(copy);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				// MemberwiseClone copies every field, private and non-serialized ones too, and the
				// copy shares the original's lists and arrays; Unity's Instantiate copies only
				// serialized fields and gives the copy its own lists and arrays.
				Component clone = (Component)typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(c, null);
				clone.gameObject = copy;
				if (clone is Behaviour b)
					b.awoken = b.live = b.started = false;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, copy.transform, map, child.gameObject.name);
			return copy;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (!Object.IsNull(obj))
				doomed.Add(new KeyValuePair<Object, double>(obj, now + delay));
		}

		static void Remove(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
					Remove(child.gameObject);
				foreach (Component c in go.components.ToArray())
					Remove(c);
				go.destroyed = true;
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				if (mouseTarget == go)
					mouseTarget = null;
				return;
			}
			Component component = (Component)obj;
			if (component is Behaviour b && b.live)
			{
				b.live = false;
				b.Live(false);
				Messages.Call(b, "OnDisable", null);
			}
			component.destroyed = true;
			if (!(component is Transform))
				component.gameObject.components.Remove(component);
			invocations.RemoveAll(i => i.owner == component);
			routines.RemoveAll(r => r.owner == component);
		}

		internal static void Schedule(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invocations.Add(new Invocation { owner = owner, method = method, due = now + delay, repeat = repeat });
		}

		internal static void Cancel(MonoBehaviour owner) { invocations.RemoveAll(i => i.owner == owner); }

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Resume(r);
		}

		static void Resume(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + r.owner.GetType().Name + "\n" + e.StackTrace);
				more = false;
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			r.resumeFrame = frame + 1;
			// Only WaitForSeconds is understood; any other yielded value, a nested IEnumerator
			// included, just resumes the coroutine next frame, unlike Unity, which waits for a
			// nested coroutine to finish.
			r.resumeAt = r.body.Current is WaitForSeconds wait ? now + wait.seconds : now;
		}

		/// Enabled colliders of one kind on active objects in the scene.
		internal static List<Collider> Colliders(bool flat)
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider collider && collider.enabled && !c.destroyed && (c is Collider2D) == flat)
							found.Add(collider);
			return found;
		}

		internal static void Frame()
		{
			frame++;
			Time.deltaTime = Player.Step * Time.timeScale;
			now += Time.deltaTime;
			Triggers();
			Mouse();
			List<Behaviour> behaviours = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && b.live)
						behaviours.Add(b);
			foreach (Behaviour b in behaviours)
				if (b.live && !b.started)
				{
					b.started = true;
					Messages.Call(b, "Start", null);
				}
			// Only Start and Update are called each frame; LateUpdate, FixedUpdate and OnGUI never
			// are, unlike Unity.
			foreach (Behaviour b in behaviours)
				if (b.live && b.started)
					Messages.Call(b, "Update", null);
			Invocations();
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && frame >= r.resumeFrame && now >= r.resumeAt - Epsilon)
					Resume(r);
			foreach (var d in doomed.ToArray())
				if (d.Value <= now + Epsilon)
				{
					doomed.Remove(d);
					Remove(d.Key);
				}
			if (loading)
			{
				loading = false;
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.transform.parent == null && !go.kept)
						Remove(go);
			}
			Input.pressedThisFrame = false;
			Input.keyThisFrame = KeyCode.None;
		}

		static void Invocations()
		{
			List<Invocation> due = invocations.FindAll(i => i.due <= now + Epsilon);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Invocation i in due)
			{
				if (!invocations.Contains(i) || i.owner.destroyed)
					continue;
				if (i.repeat < 0)
					invocations.Remove(i);
				else
					i.due += i.repeat;
				if (!Messages.Call(i.owner, i.method, null))
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		/// <summary>
		/// Any two overlapping enabled colliders on different objects get OnTriggerEnter, with no
		/// Rigidbody or isTrigger needed, and OnTriggerStay and OnTriggerExit are never sent,
		/// unlike Unity.
		/// </summary>
		static void Triggers()
		{
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			foreach (bool flat in new[] { false, true })
			{
				List<Collider> colliders = Colliders(flat);
				Bounds[] bounds = colliders.ConvertAll(c => c.bounds).ToArray();
				for (int i = 0; i < colliders.Count; i++)
					for (int j = i + 1; j < colliders.Count; j++)
						if (colliders[i].gameObject != colliders[j].gameObject && bounds[i].Intersects(bounds[j]))
						{
							now.Add((colliders[i], colliders[j]));
							if (!touching.Contains((colliders[i], colliders[j])))
								entered.Add((colliders[i], colliders[j]));
						}
			}
			touching = now;
			foreach (var (a, b) in entered)
			{
				string message = a is Collider2D ? "OnTriggerEnter2D" : "OnTriggerEnter";
				if (a.gameObject.activeInHierarchy && !b.destroyed)
					Send(a.gameObject, message, b);
				if (b.gameObject.activeInHierarchy && !a.destroyed)
					Send(b.gameObject, message, a);
			}
		}

		/// <summary>
		/// Only OnMouseDown, OnMouseDrag and OnMouseUp are sent; OnMouseEnter, OnMouseOver,
		/// OnMouseExit and OnMouseUpAsButton never are, unlike Unity.
		/// </summary>
		static void Mouse()
		{
			if (Input.pressedThisFrame)
			{
				mouseTarget = Hit();
				if (mouseTarget != null)
					Send(mouseTarget, "OnMouseDown", null);
			}
			else if (!Input.held)
			{
				GameObject released = mouseTarget;
				mouseTarget = null;
				if (released != null && released.activeInHierarchy)
					Send(released, "OnMouseUp", null);
			}
			else if (mouseTarget != null && mouseTarget.activeInHierarchy)
				Send(mouseTarget, "OnMouseDrag", null);
		}

		/// The nearest collider, 3D or 2D, under the pointer; a later object wins a tie.
		static GameObject Hit()
		{
			Camera camera = Camera.main;
			if (camera == null)
				return null;
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			GameObject best = null;
			float nearest = float.MaxValue;
			foreach (bool flat in new[] { false, true })
				foreach (Collider c in Colliders(flat))
				{
					Bounds b = c.bounds;
					float distance = (flat ? c.transform.position.z : b.min.z) - ray.origin.z;
					if (ray.Crosses(b) && distance <= nearest)
					{
						nearest = distance;
						best = c.gameObject;
					}
				}
			return best;
		}
	}
}
