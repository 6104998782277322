// Stand-in for the engine's (Unity's) math types: vectors, quaternions, colours, rectangles,
// bounds, rays, Mathf and Random, with only the members that the game's scripts call.
using System;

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

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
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

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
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

		public static Quaternion identity
		{
			get { return new Quaternion(0, 0, 0, 1); }
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float fLength = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			float fHalf = angle * Mathf.Deg2Rad * 0.5f;
			float fSin = (float)Math.Sin(fHalf) / fLength;
			return new Quaternion(axis.x * fSin, axis.y * fSin, axis.z * fSin, (float)Math.Cos(fHalf));
		}

		// The engine's order: z first, then x, then y.
		public static Quaternion Euler(Vector3 euler)
		{
			return AngleAxis(euler.y, new Vector3(0, 1, 0)) * AngleAxis(euler.x, new Vector3(1, 0, 0)) * AngleAxis(euler.z, new Vector3(0, 0, 1));
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		// Angles in [0, 360) that give back this rotation through Euler.
		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * (y * z - w * x);
				float fX = (float)Math.Asin(Math.Clamp(-m12, -1, 1));
				float fY;
				float fZ;
				if (Math.Abs(m12) < 0.9999f)
				{
					fY = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					fZ = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				else
				{
					fY = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					fZ = 0;
				}
				return new Vector3(Wrap(fX * Mathf.Rad2Deg), Wrap(fY * Mathf.Rad2Deg), Wrap(fZ * Mathf.Rad2Deg));
			}
			set { this = Euler(value); }
		}

		static float Wrap(float fAngle)
		{
			// This rounding to three decimals belongs to the stub. Unity does not round euler
			// angles, so results can differ from Unity's after the third decimal. For example,
			// 89.99996 becomes 90 here.
			fAngle = (float)Math.Round(fAngle, 3) % 360;
			return fAngle < 0 ? fAngle + 360 : fAngle;
		}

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
			Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(p.x, p.y, p.z);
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

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 min
		{
			get { return center - size * 0.5f; }
		}

		public Vector3 max
		{
			get { return center + size * 0.5f; }
		}

		// Slab test: the distance along the ray to where it enters the box.
		public bool IntersectRay(Ray ray, out float distance)
		{
			float fNear = float.NegativeInfinity;
			float fFar = float.PositiveInfinity;
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] low = { min.x, min.y, min.z };
			float[] high = { max.x, max.y, max.z };
			for (int i = 0; i < 3; ++i)
			{
				if (direction[i] == 0)
				{
					if (origin[i] < low[i] || origin[i] > high[i])
					{
						distance = 0;
						return false;
					}
					continue;
				}
				float t1 = (low[i] - origin[i]) / direction[i];
				float t2 = (high[i] - origin[i]) / direction[i];
				fNear = Math.Max(fNear, Math.Min(t1, t2));
				fFar = Math.Min(fFar, Math.Max(t1, t2));
			}
			distance = Math.Max(fNear, 0);
			return fNear <= fFar && fFar >= 0;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
		// Halves round to even, as in the engine.
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random();

		public static float value
		{
			// NextDouble gives values in [0, 1), so 1 is never returned. Unity's Random.value is
			// inclusive of 1.
			get { return (float)s_Random.NextDouble(); }
		}

		public static float Range(float min, float max)
		{
			// Because value stays below 1, this never returns max exactly. Unity's float Range
			// includes max.
			return min + (max - min) * value;
		}

		// The upper bound is excluded for ints.
		public static int Range(int min, int max)
		{
			return max <= min ? min : s_Random.Next(min, max);
		}
	}
}
