// Stand-in for the game engine: the value types, math helpers and enums the scripts use.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y) : this(x, y, 0) {}
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0, 1); }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			if (m <= maxDelta || m == 0) return target;
			return current + d * (maxDelta / m);
		}
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			float m = axis.magnitude;
			if (m == 0) return identity;
			float h = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h) / m;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}

		// Applied z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp(t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f) {
				double theta = Math.Acos(dot), sin = Math.Sin(theta);
				wa = (float)(Math.Sin((1 - t) * theta) / sin);
				wb = (float)(Math.Sin(t * theta) / sin);
			}
			Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1) {}
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		internal bool Holds(float px, float py) { return px >= x && px <= x + width && py >= y && py <= y + height; }
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);
		public const float Deg2Rad = (float)(Math.PI / 180);
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		/// <summary>
		/// An empty argument list throws here, while Unity's Mathf.Max returns 0 for it.
		/// </summary>
		public static int Max(params int[] values) { int m = values[0]; foreach (int v in values) m = Math.Max(m, v); return m; }
		/// <summary>
		/// An empty argument list throws here, while Unity's Mathf.Min returns 0 for it.
		/// </summary>
		public static int Min(params int[] values) { int m = values[0]; foreach (int v in values) m = Math.Min(m, v); return m; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
	}

	public static class Random {
		/// <summary>
		/// Draws come from System.Random, reseeded by Host.Reset, so a given seed does not give
		/// Unity's sequence.
		/// </summary>
		internal static System.Random source = new System.Random(0);
		public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
		public static float Range(float min, float max) { return min + value * (max - min); }
		public static float value { get { return source.Next(0x1000001) / (float)0x1000000; } }
	}

	public enum Space { World, Self }

	/// <summary>
	/// Members take the values 0 to 5 in this order, not Unity's KeyCode numbers, so a key stored
	/// or cast as an int will not match Unity's.
	/// </summary>
	public enum KeyCode { C, Q, V, X, Return, KeypadEnter }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}
}
