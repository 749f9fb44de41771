// Plain stand-in for the Unity engine's value types, maths, random numbers, enums and inspector
// attributes, with only the members that the game, its stand-ins and example/ call.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Small value structs, maths helpers, a seedable random source, enums and inspector
	/// attributes; Vector2 and Vector3 convert into each other implicitly, with z set to 0 or
	/// dropped.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2 (0, 0); }
		}

		public static Vector2 up {
			get { return new Vector2 (0, 1); }
		}

		public static Vector2 operator + (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator - (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator * (Vector2 a, float d)
		{
			return new Vector2 (a.x * d, a.y * d);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}

		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			return Vector3.MoveTowards (current, target, maxDistanceDelta);
		}

		public override string ToString ()
		{
			return "(" + this.x.ToString ("0.##") + ", " + this.y.ToString ("0.##") + ")";
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3 (0, 0, 0); }
		}

		public float magnitude {
			get { return (float)Math.Sqrt (this.x * this.x + this.y * this.y + this.z * this.z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		/// <summary>
		/// Equal within a small distance, as in Unity.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude < 1e-5f;
		}

		public static bool operator != (Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return o is Vector3 && this == (Vector3)o;
		}

		public override int GetHashCode ()
		{
			return this.x.GetHashCode () ^ this.y.GetHashCode () ^ this.z.GetHashCode ();
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 way = target - current;
			float distance = way.magnitude;
			return distance <= maxDistanceDelta || distance == 0 ? target : current + way * (maxDistanceDelta / distance);
		}

		public override string ToString ()
		{
			// This prints only x and y, unlike Unity's Vector3, which also prints z.
			return ((Vector2)this).ToString ();
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// The struct has no components here, while Unity's identity is (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity {
			get { return new Quaternion (); }
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color (1, 1, 1); }
		}

		public static Color black {
			get { return new Color (0, 0, 0); }
		}

		public static Color blue {
			get { return new Color (0, 0, 1); }
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)Math.PI / 180f;

		public static float Abs (float f)
		{
			return Math.Abs (f);
		}

		public static float Sin (float f)
		{
			return (float)Math.Sin (f);
		}

		public static float Cos (float f)
		{
			return (float)Math.Cos (f);
		}

		public static float Clamp01 (float value)
		{
			return Math.Max (0f, Math.Min (1f, value));
		}

		public static int FloorToInt (float f)
		{
			return (int)Math.Floor (f);
		}

		public static float MoveTowards (float current, float target, float maxDelta)
		{
			return Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
		}
	}

	public static class Random
	{
		private static System.Random generator = new System.Random ();

		public static void InitState (int seed)
		{
			generator = new System.Random (seed);
		}

		/// <summary>
		/// From min up to but not including max.
		/// </summary>
		public static int Range (int min, int max)
		{
			return min < max ? generator.Next (min, max) : min;
		}

		/// <summary>
		/// From min to max, both included.
		/// </summary>
		public static float Range (float min, float max)
		{
			// NextDouble stays below 1, so max itself is never returned here, unlike Unity's float
			// Range.
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public enum KeyCode
	{
		/// <summary>
		/// Escape is 0 here, while in Unity it is 27.
		/// </summary>
		Escape
	}

	public enum SystemLanguage
	{
		English,
		Japanese
	}

	public enum FontStyle
	{
		Bold
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		/// <summary>
		/// The text is dropped here, while Unity keeps it in the attribute's tooltip field.
		/// </summary>
		public TooltipAttribute (string tooltip)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspectorAttribute : Attribute
	{
	}
}
