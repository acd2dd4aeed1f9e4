// Stand-in for Unity's engine (UnityEngine): vectors, rects, matrices and Mathf.
namespace UnityEngine
{
	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z);

	public record struct Rect(float x, float y, float width, float height)
	{
		public float xMin { get { return x; } }
		public float xMax { get { return x + width; } }
		public float yMin { get { return y; } }
		public float yMax { get { return y + height; } }
		public bool Contains(Vector2 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
	}

	public struct Matrix4x4
	{
		/// <summary>
		/// Here identity is the default all-zero struct, unlike Unity's true identity matrix.
		/// </summary>
		public static Matrix4x4 identity;
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * System.Math.Clamp(t, 0f, 1f); }

		public static int NextPowerOfTwo(int value)
		{
			int p = 1;
			while (p < value) p *= 2;
			return p;
		}
	}
}
