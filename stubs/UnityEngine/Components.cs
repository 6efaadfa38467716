// Stand-in for Unity's built-in components the scripts use: colliders (3D and 2D) with their world
// bounds, renderers, AudioSource, Animator, an orthographic Camera on a fixed portrait screen,
// Canvas, RectTransformUtility and Physics.Raycast, and the UI's Image and Text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool isEnabled = true;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// The smallest box that holds the given corners after the transform moves them.
		internal Bounds Box(Vector3 center, Vector3 size, bool flat)
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3((i & 1) == 0 ? -size.x / 2 : size.x / 2, (i & 2) == 0 ? -size.y / 2 : size.y / 2, (i & 4) == 0 ? -size.z / 2 : size.z / 2);
				Vector3 p = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
			if (flat)
			{
				min.z = 0;
				max.z = 0;
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds { get { return Box(center, size, false); } }
	}

	/// 2D colliders lie in the plane z = 0.
	public class Collider2D : Collider
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);

		public override Bounds bounds { get { return Box(offset, size, true); } }
	}

	public class Renderer : Component
	{
		bool isEnabled = true;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class AudioClip : Object
	{
	}

	/// Plays on enable when playOnAwake is set, and stops when disabled; Play and Stop switch it.
	public class AudioSource : Behaviour
	{
		bool playing;

		public bool mute;
		public bool playOnAwake = true;
		public AudioClip clip;

		public bool isPlaying { get { return playing && live; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip oneShot) { }

		internal override void Live(bool now) { playing = now && playOnAwake; }
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName) { }
	}

	/// An orthographic camera looking along +z at a fixed 640 x 960 portrait screen, 10 units high.
	public class Camera : Behaviour
	{
		internal const float Width = 640, Height = 960, HalfHeight = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in World.Objects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled)
							return c;
					}
				return null;
			}
		}

		float UnitsPerPixel { get { return 2 * HalfHeight / Height; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(d.x / UnitsPerPixel + Width / 2, d.y / UnitsPerPixel + Height / 2, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Width / 2) * UnitsPerPixel, c.y + (position.y - Height / 2) * UnitsPerPixel, c.z + position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)));
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public static class RectTransformUtility
	{
		/// With no camera the canvas overlays the screen: a screen pixel is a world unit.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 world = cam == null ? new Vector3(screenPoint.x, screenPoint.y, rect.position.z)
				: cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z - cam.transform.position.z));
			localPoint = rect.InverseTransformPoint(world);
			return true;
		}
	}

	public static class Physics
	{
		/// The nearest enabled 3D box on an active object that the ray meets; a box the ray starts
		/// in is met at once.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in World.Colliders(false))
			{
				Bounds b = c.bounds;
				float distance = Math.Max(0, b.min.z - ray.origin.z);
				if (ray.Crosses(b) && b.max.z >= ray.origin.z && distance < best)
				{
					best = distance;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Behaviour
	{
	}
}
