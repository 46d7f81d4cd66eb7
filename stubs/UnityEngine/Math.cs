// Stand-in for the Unity engine: vectors, rectangles and the maths helpers the game calls.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public float magnitude
		{
			get { return (float)System.Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}
	}

	// Only translation and scale: the game builds its GUI matrices from those alone.
	public struct Matrix4x4
	{
		public Vector3 position, scale;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Matrix4x4 m = new Matrix4x4();
			m.position = pos;
			m.scale = s;
			return m;
		}

		public static Matrix4x4 identity
		{
			get { return TRS(Vector3.zero, Quaternion.identity, new Vector3(1f, 1f, 1f)); }
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 p)
		{
			return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		}
	}

	public static class Mathf
	{
		public static float Cos(float f)
		{
			return (float)System.Math.Cos(f);
		}

		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		public static int Min(int a, int b)
		{
			return a < b ? a : b;
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static float SmoothStep(float from, float to, float t)
		{
			t = t < 0f ? 0f : (t > 1f ? 1f : t);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
	}

	// Seeded by the start program (--seed), so a run can be repeated.
	public static class Random
	{
		/// <summary>
		/// System.Random stands in for Unity's own generator here. A seed given to InitState
		/// repeats a run of this program, but yields other numbers than the same seed would in
		/// Unity.
		/// </summary>
		internal static System.Random source = new System.Random();

		public static void InitState(int seed)
		{
			source = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : source.Next(min, max);
		}
	}
}
