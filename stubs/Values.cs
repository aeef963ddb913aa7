// Stand-in for the Unity engine (not served by any registry): the value types, Mathf and Random.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y);
		}

		public override string ToString ()
		{
			// This prints three components with z as 0, for example (1, 2, 0). Unity's Vector2
			// prints only x and y.
			return ((Vector3)this).ToString ();
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public override string ToString ()
		{
			// This prints up to three decimals with trailing zeros dropped, for example (1, 2.5,
			// 0). Unity prints a fixed number of decimals for every component.
			return string.Format (CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color operator * (Color x, Color y)
		{
			return new Color (x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);
		}

		public static implicit operator Color (Color32 c)
		{
			return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public static implicit operator Color32 (Color c)
		{
			Func<float, byte> toByte = v => (byte)Math.Round (Math.Clamp (v, 0, 1) * 255);
			return new Color32 { r = toByte (c.r), g = toByte (c.g), b = toByte (c.b), a = toByte (c.a) };
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}
	}

	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		public Plane (Vector3 normal, float distance)
		{
			this.normal = normal;
			this.distance = distance;
		}
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Max (float a, float b)
		{
			return Math.Max (a, b);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static void InitState (int seed)
		{
			generator = new System.Random (seed);
		}

		/// <summary>The upper bound is left out.</summary>
		public static int Range (int min, int max)
		{
			return max <= min ? min : generator.Next (min, max);
		}

		/// <summary>Both ends can come out.</summary>
		public static float Range (float min, float max)
		{
			return min + (max - min) * generator.Next (0, (1 << 24) + 1) / (float)(1 << 24);
		}
	}
}
