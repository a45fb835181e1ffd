// Stand-in for UnityEngine.Mathf (Unity engine): the members src/ uses, in floats.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static int Abs(int value)
		{
			return Math.Abs(value);
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static float Pow(float f, float p)
		{
			return (float)Math.Pow(f, p);
		}

		public static float Log10(float f)
		{
			return (float)Math.Log10(f);
		}

		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}

		public static int CeilToInt(float f)
		{
			return (int)Math.Ceiling(f);
		}

		/// <summary>Rounds to the nearest integer; a value halfway between goes to the even one.</summary>
		public static float Round(float f)
		{
			return (float)Math.Round(f);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}

		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
				return min;
			if (value > max)
				return max;
			return value;
		}

		public static int Clamp(int value, int min, int max)
		{
			if (value < min)
				return min;
			if (value > max)
				return max;
			return value;
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		/// <summary>a + (b - a) * t, t clamped to 0..1.</summary>
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		/// <summary>Where value lies between a and b, as 0..1 (clamped); 0 when a equals b.</summary>
		public static float InverseLerp(float a, float b, float value)
		{
			if (a == b)
				return 0f;
			return Clamp01((value - a) / (b - a));
		}
	}
}
