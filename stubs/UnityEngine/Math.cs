// Stand-in for the Unity engine (math types): real math, Unity 4 names.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Angle(Vector3 from, Vector3 to)
		{
			float m = from.magnitude * to.magnitude;
			if (m < 1e-15f) return 0;
			return (float)Math.Acos(Math.Max(-1f, Math.Min(1f, Dot(from, to) / m))) * Mathf.Rad2Deg;
		}
		public static Vector3 Lerp(Vector3 from, Vector3 to, float t) { t = Math.Max(0, Math.Min(1, t)); return from + (to - from) * t; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Unity's order: z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
		}
		static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float h = angle * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}
		public Vector3 eulerAngles
		{
			get
			{
				// Inverse of Euler(x, y, z) for rotations Z, X, Y applied in that order.
				float sx = 2 * (w * x - y * z);
				float ex = Math.Abs(sx) >= 1 ? 90f * Math.Sign(sx) : (float)Math.Asin(sx) * Mathf.Rad2Deg;
				float ey = (float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y)) * Mathf.Rad2Deg;
				float ez = (float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z)) * Mathf.Rad2Deg;
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
		}
		static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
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
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	/// <summary>
	/// Unlike Unity's Matrix4x4, which holds sixteen entries, this one keeps only what TRS was
	/// given and offers no entries or products.
	/// </summary>
	public struct Matrix4x4
	{
		public Quaternion rotation;
		public Vector3 translation, scale;
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Matrix4x4 m; m.translation = pos; m.rotation = q; m.scale = s; return m;
		}
	}

	public struct Mathf
	{
		public const float PI = 3.14159274F;
		public const float Deg2Rad = 0.0174532924F;
		public const float Rad2Deg = 57.29578F;
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
	}

	public struct Rect
	{
		float m_x, m_y, m_w, m_h;
		public Rect(float left, float top, float width, float height) { m_x = left; m_y = top; m_w = width; m_h = height; }
		public float x { get { return m_x; } set { m_x = value; } }
		public float y { get { return m_y; } set { m_y = value; } }
		public float width { get { return m_w; } set { m_w = value; } }
		public float height { get { return m_h; } set { m_h = value; } }
		public bool Contains(Vector2 p)
		{
			// The bounds are sorted first, so a negative width or height still contains points
			// here; Unity's Contains(Vector2) does not sort them, and such a rect contains nothing
			// there.
			float x0 = Math.Min(m_x, m_x + m_w), x1 = Math.Max(m_x, m_x + m_w);
			float y0 = Math.Min(m_y, m_y + m_h), y1 = Math.Max(m_y, m_y + m_h);
			return p.x >= x0 && p.x < x1 && p.y >= y0 && p.y < y1;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Random
	{
		/// <summary>
		/// The generator starts from seed 0, so every run repeats the same sequence, and seed reads
		/// 0 until it is set; Unity does not start from a fixed seed.
		/// </summary>
		static System.Random rng = new System.Random(0);
		static int m_seed;
		public static int seed { get { return m_seed; } set { m_seed = value; rng = new System.Random(value); } }
		/// <summary>
		/// NextDouble stays below 1, so max itself never comes back; Unity's float Range can return
		/// max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}
}
