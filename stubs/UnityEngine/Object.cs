// Stand-in for UnityEngine.Object and GameObject: names, Unity's null for destroyed objects,
// Destroy, Instantiate, DontDestroyOnLoad, FindObjectOfType, the active flags, components and
// SendMessage. The world they live in is kept by Player.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		/// <summary>
		/// Reference equality only, so a destroyed object does not Equals null here, unlike Unity,
		/// where Equals treats a destroyed object as null just as == does.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { World.Destroy(obj, t); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = World.Clone(source, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			World.Refresh(copy);
			return original is Component ? copy.GetComponent(original.GetType()) : copy;
		}

		/// Keeps the object's root (a component keeps its GameObject) through a level load.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in World.Objects())
				if (go.activeInHierarchy)
				{
					Component c = go.GetComponent(type);
					if (c != null)
						return c;
				}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;
		internal bool prefab;
		string objectTag = "Untagged";

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = Array.Exists(components, t => t == typeof(RectTransform) || t == typeof(Canvas));
			Attach(rect ? new RectTransform() : new Transform());
			World.Add(this);
			foreach (Type t in components)
				if (GetComponent(t) == null)
					AddComponent(t);
		}

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			Attach(rect ? new RectTransform() : new Transform());
		}

		void Attach(Transform t)
		{
			t.gameObject = this;
			transform = t;
			components.Add(t);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is taken as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get { return objectTag; } set { objectTag = value; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			World.Refresh(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed)
					return found;
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(need.m_Type0) == null)
					AddComponent(need.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			World.Refresh(this);
			return c;
		}

		/// Calls the method on every behaviour of the object; with no receiver it logs an error.
		public void SendMessage(string methodName)
		{
			if (!activeInHierarchy)
				return;
			if (!World.Send(this, methodName, null))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in World.Objects())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	/// Message lookup as Unity does it: by name on the type and its base types, any visibility,
	/// looked up once per type.
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
			cache[(type, name)] = found;
			return found;
		}

		/// Calls the message if the component has it; a script's exception is logged, as Unity does.
		internal static bool Call(Component c, string name, object argument)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null)
				return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 1 ? new[] { argument } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + c.GetType().Name + "." + name + "\n" + e.InnerException.StackTrace);
			}
			return true;
		}
	}
}
