// Stand-in for Unity's value types (Vector2, Vector3, Quaternion, Color, Bounds, Ray, RaycastHit),
// Mathf, Random and KeyCode: only what the game's scripts use, computed as Unity does.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the Unity value types, rotations, box overlaps and random draws the game's scripts
	/// call, computing them in plain floats and doubles.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		internal static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		internal static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
	}

	/// Rotations as Unity keeps them; Euler angles apply z, then x, then y.
	public struct Quaternion
	{
		internal float x;
		internal float y;
		internal float z;
		internal float w;

		internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		internal static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public Vector3 eulerAngles
		{
			get
			{
				double sinX = 2 * (w * x - y * z);
				double ex = Math.Abs(sinX) >= 1 ? Math.PI / 2 * Math.Sign(sinX) : Math.Asin(sinX);
				double ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3(Angle(ex), Angle(ey), Angle(ez));
			}
		}

		static float Angle(double radians)
		{
			double degrees = radians * 180 / Math.PI;
			degrees = Math.Round(degrees, 4);
			if (degrees < 0)
				degrees += 360;
			return degrees >= 360 ? 0 : (float)degrees;
		}

		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		internal static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Bounds
	{
		internal Vector3 center;
		internal Vector3 extents;

		internal Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		internal Vector3 size { get { return extents * 2; } }
		internal Vector3 min { get { return center - extents; } }
		internal Vector3 max { get { return center + extents; } }

		public bool Intersects(Bounds other)
		{
			return min.x <= other.max.x && max.x >= other.min.x
				&& min.y <= other.max.y && max.y >= other.min.y
				&& min.z <= other.max.z && max.z >= other.min.z;
		}
	}

	/// A ray from the camera, which looks along +z.
	public struct Ray
	{
		internal Vector3 origin;

		internal Ray(Vector3 origin) { this.origin = origin; }

		/// Whether the ray passes through the box's x and y.
		internal bool Crosses(Bounds box)
		{
			return origin.x >= box.min.x && origin.x <= box.max.x && origin.y >= box.min.y && origin.y <= box.max.y;
		}
	}

	public struct RaycastHit
	{
		internal Collider collider;

		/// <summary>
		/// This stub always gives the hit collider's own transform, while Unity's
		/// RaycastHit.transform gives the transform of the collider's attached Rigidbody when it
		/// has one, so the two differ only for colliders under a rigidbody.
		/// </summary>
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public enum KeyCode { None, Escape }

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

		public static int Max(int a, int b) { return a > b ? a : b; }
	}

	/// Seeded anew by Player.Reset, so each run of a scene draws the same numbers.
	public static class Random
	{
		internal static System.Random source = new System.Random(1);

		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }

		public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
	}
}
