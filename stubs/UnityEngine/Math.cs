// Stand-in for the Unity engine (4.x API): vectors, rotations, bounds and the Mathf helpers.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0)
		{
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public override string ToString()
		{
			// This prints two decimals, whereas Unity's 4.x API prints one, so Show's positions
			// read like (1.80, 2.50, 0.00).
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>
		/// A turn of angle degrees about axis.
		/// </summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis / axis.magnitude;
			double half = angle * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3}, {3:F3})", x, y, z, w);
		}
	}

	public static class Mathf
	{
		/// <summary>
		/// 1 for zero and above, -1 below, as the engine documents.
		/// </summary>
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Max(float a, float b) { return Math.Max(a, b); }

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			// The direction is stored as given, unlike Unity, whose Ray normalizes it, so
			// IntersectRay's distance is in units of this vector's length.
			this.direction = direction;
		}

		public Vector3 origin { get; private set; }
		public Vector3 direction { get; private set; }
	}

	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 center { get; private set; }
		public Vector3 size { get; private set; }
		public Vector3 min { get { return center - size / 2; } }
		public Vector3 max { get { return center + size / 2; } }

		/// <summary>
		/// Slab test against the box, edges included; distance is where the ray enters it.
		/// </summary>
		public bool IntersectRay(Ray ray, out float distance)
		{
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] low = { min.x, min.y, min.z };
			float[] high = { max.x, max.y, max.z };
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (direction[i] == 0)
				{
					if (origin[i] < low[i] || origin[i] > high[i])
						near = float.PositiveInfinity;
					continue;
				}
				float t1 = (low[i] - origin[i]) / direction[i];
				float t2 = (high[i] - origin[i]) / direction[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = Math.Max(near, 0);
			return near <= far && far >= 0;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>
	/// Only named by the toolkit's interfaces.
	/// </summary>
	public struct Rect
	{
	}
}
