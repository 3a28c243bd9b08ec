// Stand-in for the Unity engine's maths types (Vector3, Quaternion, Mathf, Color, Random), with only
// the members that the game's scripts and the example call. System.Numerics does the vector and
// rotation work; Unity's Euler order (z, then x, then y) is CreateFromYawPitchRoll's.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		Vector3 (N.Vector3 v) : this (v.X, v.Y, v.Z) {}
		internal N.Vector3 n { get { return new N.Vector3 (x, y, z); } }

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }
		public float magnitude { get { return n.Length (); } }
		public float sqrMagnitude { get { return n.LengthSquared (); } }
		public Vector3 normalized { get { return magnitude > 1E-05f ? this / magnitude : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.n + b.n); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.n - b.n); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.n); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.n * d); }
		public static Vector3 operator * (float d, Vector3 a) { return new Vector3 (a.n * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.n / d); }

		public static float Dot (Vector3 a, Vector3 b) { return N.Vector3.Dot (a.n, b.n); }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (N.Vector3.Cross (a.n, b.n)); }
		public static float SqrMagnitude (Vector3 a) { return a.sqrMagnitude; }

		// The unsigned angle in degrees, 0 to 180.
		public static float Angle (Vector3 from, Vector3 to)
		{
			float lengths = from.magnitude * to.magnitude;
			return lengths < 1E-15f ? 0f : MathF.Acos (Math.Clamp (Dot (from, to) / lengths, -1f, 1f)) * 180f / MathF.PI;
		}

		public override string ToString ()
		{
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		Quaternion (N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		N.Quaternion n { get { return new N.Quaternion (x, y, z, w); } }

		public static Quaternion identity { get { return new Quaternion (N.Quaternion.Identity); } }

		public static Quaternion Euler (float x, float y, float z)
		{
			const float toRadians = MathF.PI / 180f;
			return new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * toRadians, x * toRadians, z * toRadians));
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion (N.Quaternion.Inverse (q.n)); }
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) { return new Quaternion (N.Quaternion.Lerp (a.n, b.n, Math.Clamp (t, 0f, 1f))); }

		// The rotation whose forward (z) is forward and whose up lies towards upwards.
		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards)
		{
			// A zero forward gives identity silently here; Unity also gives identity, but it logs
			// that the look rotation viewing vector is zero.
			if (forward.sqrMagnitude < 1E-12f) {
				return identity;
			}
			N.Vector3 f = N.Vector3.Normalize (forward.n);
			N.Vector3 r = N.Vector3.Cross (upwards.n, f);
			r = r.LengthSquared () < 1E-12f ? N.Vector3.UnitX : N.Vector3.Normalize (r);
			N.Vector3 u = N.Vector3.Cross (f, r);
			return new Quaternion (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (r.X, r.Y, r.Z, 0f, u.X, u.Y, u.Z, 0f, f.X, f.Y, f.Z, 0f, 0f, 0f, 0f, 1f)));
		}

		// a * b turns by b first, then by a.
		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion (a.n * b.n); }
		public static Vector3 operator * (Quaternion q, Vector3 v) { N.Vector3 r = N.Vector3.Transform (v.n, q.n); return new Vector3 (r.X, r.Y, r.Z); }

		public override string ToString ()
		{
			return string.Format ("({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
	}

	public static class Mathf
	{
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static int Max (int a, int b) { return Math.Max (a, b); }
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Clamp (float value, float min, float max) { return Math.Max (min, Math.Min (max, value)); }
		public static float Clamp01 (float value) { return Clamp (value, 0f, 1f); }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }

		public static float MoveTowards (float current, float target, float maxDelta)
		{
			return Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		// An int from min up to, but not including, max.
		public static int Range (int min, int max) { return random.Next (min, max); }
	}
}
