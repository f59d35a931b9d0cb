// Stand-in for Unity 4's value types and maths (Vector2/3, Quaternion, Color, Rect, Ray, Mathf, Random).
// Unity itself cannot be had here; these keep Unity's conventions (left-handed, degrees, Euler order Z-X-Y).
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public override string ToString() => $"({x:0.00}, {y:0.00})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }

		internal Vector3(N.Vector3 v) { x = v.X; y = v.Y; z = v.Z; }
		internal N.Vector3 Num => new N.Vector3(x, y, z);
		internal float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 right => new Vector3(1, 0, 0);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }

		// Directions turn on the sphere and lengths run linearly, as Unity's Vector3.Slerp does.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float la = a.magnitude, lb = b.magnitude;
			if (la < 1e-5f || lb < 1e-5f) return Lerp(a, b, t);
			N.Vector3 da = a.Num / la, db = b.Num / lb;
			float dot = Math.Clamp(N.Vector3.Dot(da, db), -1f, 1f);
			N.Vector3 side = db - da * dot;
			if (side.Length() < 1e-5f) return Lerp(a, b, t);
			float angle = (float)Math.Acos(dot) * t;
			N.Vector3 dir = da * (float)Math.Cos(angle) + N.Vector3.Normalize(side) * (float)Math.Sin(angle);
			return new Vector3(dir * (la + (lb - la) * t));
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		internal Quaternion(N.Quaternion q) { this.q = q; }
		internal static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		// Unity's Euler order: z about Z, then x about X, then y about Y.
		public static Quaternion Euler(float x, float y, float z) =>
			new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		public Vector3 eulerAngles
		{
			get
			{
				N.Quaternion r = q.Length() < 1e-6f ? N.Quaternion.Identity : q;
				N.Vector3 ex = N.Vector3.Transform(N.Vector3.UnitX, r), ey = N.Vector3.Transform(N.Vector3.UnitY, r), ez = N.Vector3.Transform(N.Vector3.UnitZ, r);
				float sx = Math.Clamp(-ez.Y, -1f, 1f);
				float x = (float)Math.Asin(sx), y, z;
				if (Math.Abs(sx) < 0.99999f)
				{
					y = (float)Math.Atan2(ez.X, ez.Z);
					z = (float)Math.Atan2(ex.Y, ey.Y);
				}
				else
				{
					y = (float)Math.Atan2(-ex.Z, ex.X);
					z = 0;
				}
				return new Vector3(Wrap(x * Mathf.Rad2Deg), Wrap(y * Mathf.Rad2Deg), Wrap(z * Mathf.Rad2Deg));
			}
			set { q = Euler(value).q; }
		}

		static float Wrap(float a) { a %= 360f; if (a < 0) a += 360f; return a >= 359.9999f ? 0 : a + 0f; }

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			N.Quaternion bq = N.Quaternion.Dot(a.q, b.q) < 0 ? N.Quaternion.Negate(b.q) : b.q;
			return new Quaternion(N.Quaternion.Normalize(N.Quaternion.Lerp(a.q, bq, t)));
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)));

		// Forward along the given direction, up as near world up as can be.
		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
		internal static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			if (forward.magnitude < 1e-6f) return identity;
			N.Vector3 f = N.Vector3.Normalize(forward.Num);
			N.Vector3 r = N.Vector3.Cross(up.Num, f);
			if (r.Length() < 1e-6f) r = N.Vector3.Cross(N.Vector3.UnitX, f).Length() > 1e-6f ? N.Vector3.Cross(f, N.Vector3.UnitZ) : N.Vector3.UnitX;
			r = N.Vector3.Normalize(r);
			N.Vector3 u = N.Vector3.Cross(f, r);
			var m = new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
			return new Quaternion(N.Quaternion.Normalize(N.Quaternion.CreateFromRotationMatrix(m)));
		}

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float dot = Math.Min(Math.Abs(N.Quaternion.Dot(N.Quaternion.Normalize(from.q), N.Quaternion.Normalize(to.q))), 1f);
			float angle = (float)Math.Acos(dot) * 2f * Mathf.Rad2Deg;
			if (angle < 1e-4f) return to;
			return new Quaternion(N.Quaternion.Slerp(from.q, to.q, Math.Min(1f, maxDegreesDelta / angle)));
		}

		internal static Quaternion AngleAxis(float degrees, Vector3 axis) =>
			new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.Num), degrees * Mathf.Deg2Rad));
		internal Quaternion Inverse => new Quaternion(N.Quaternion.Inverse(q));
		internal static Quaternion Mul(Quaternion a, Quaternion b) => new Quaternion(N.Quaternion.Concatenate(b.q, a.q));
		public static Vector3 operator *(Quaternion r, Vector3 v) => new Vector3(N.Vector3.Transform(v.Num, r.q.Length() < 1e-6f ? N.Quaternion.Identity : r.q));
	}

	public struct Color
	{
		/// <summary>
		/// r, g and b are internal here, whereas Unity's Color exposes all four channels as public
		/// fields.
		/// </summary>
		internal float r, g, b;
		public float a;
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color white => new Color(1, 1, 1);
		public static Color Lerp(Color x, Color y, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
		/// <summary>
		/// Channels are compared exactly here, whereas Unity compares colours approximately, as
		/// Vector4 values, so colours a rounding error apart are equal there and unequal here.
		/// </summary>
		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object o) => o is Color c && this == c;
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		internal bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
		public override string ToString() => $"({x:0},{y:0},{width:0},{height:0})";
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 origin { get; }
		public Vector3 direction { get; }
	}

	public struct RaycastHit
	{
		public float distance { get; internal set; }
	}

	public struct LayerMask
	{
		/// <summary>
		/// This stub maps only "Default" to 0 and gives -1 for every other name, whereas Unity also
		/// resolves its other built-in layers and the layers a project defines.
		/// </summary>
		public static int NameToLayer(string layerName) => layerName == "Default" ? 0 : -1;
	}

	public static class Mathf
	{
		internal const float Deg2Rad = (float)(Math.PI / 180.0), Rad2Deg = (float)(180.0 / Math.PI);
		internal static float Clamp01(float t) => t < 0 ? 0 : t > 1 ? 1 : t;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Round(float f) => (float)Math.Round(f);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed 1 makes every run draw the same sequence, whereas Unity seeds its
		/// generator differently on each launch.
		/// </summary>
		internal static System.Random rng = new System.Random(1);
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned here, whereas Unity's float
		/// Range can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}
}
