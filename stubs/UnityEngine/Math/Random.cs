// Stand-in for UnityEngine.Random (Unity engine): the members src/ uses.
using System;

namespace UnityEngine
{
	public static class Random
	{
		/// <summary>An int from min (inclusive) to max (exclusive); min when max is not above min.</summary>
		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			return System.Random.Shared.Next(min, max);
		}

		/// <summary>A float from 0 to 1, both inclusive.</summary>
		public static float value
		{
			get { return System.Random.Shared.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
		}

		/// <summary>A point uniformly distributed inside the circle of radius 1.</summary>
		public static Vector2 insideUnitCircle
		{
			get
			{
				double r = Math.Sqrt(System.Random.Shared.NextDouble());
				double a = System.Random.Shared.NextDouble() * 2.0 * Math.PI;
				return new Vector2((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)));
			}
		}
	}
}
