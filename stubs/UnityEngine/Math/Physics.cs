// Stand-in for UnityEngine.Physics (Unity engine): the members src/ uses, tested against the colliders in the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Queries over the active, enabled colliders of the scene (triggers included), on the layers
	/// of the mask (bit n is layer n, the layer of the collider's game object). Casts report the
	/// nearest hit within the distance and ignore colliders they start inside; mesh colliders
	/// answer with the box around their mesh.
	/// </summary>
	public static class Physics
	{
		const int IgnoreRaycastLayer = 1 << 2;
		const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		const int AllLayers = -1;

		static List<Collider> Colliders(int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || !c.gameObject.activeInHierarchy)
					continue;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.hasShape)
					continue;
				list.Add(c);
			}
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			if (ray.direction.sqrMagnitude < 0.5f)
				return false;
			Collider best = null;
			float bestDistance = 0f;
			foreach (Collider c in Colliders(layerMask))
			{
				float d;
				if (c.RaycastShape(ray.origin, ray.direction, out d) && d <= maxDistance && (best == null || d < bestDistance))
				{
					best = c;
					bestDistance = d;
				}
			}
			if (best == null)
				return false;
			hitInfo.collider = best;
			hitInfo.distance = bestDistance;
			hitInfo.point = ray.GetPoint(bestDistance);
			return true;
		}

		/// <summary>
		/// Sweeps a sphere of the radius from origin along direction; hitInfo.point is where it
		/// first touches a collider.
		/// </summary>
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude < 0.5f)
				return false;
			Collider best = null;
			double bestDistance = 0;
			foreach (Collider c in Colliders(layerMask))
			{
				// How far the sphere's surface is from the collider, with the sphere moved t along.
				// The distance from a convex shape is convex along a line, so the first touch is
				// the first zero before the minimum.
				Func<double, double> gap = t =>
				{
					Vector3 p = origin + dir * (float)t;
					return (double)(p - c.ClosestPoint(p)).magnitude - radius;
				};
				if (gap(0) <= 0)
					continue;
				Bounds b = c.bounds;
				double end = Math.Min((double)maxDistance, (double)(origin - b.center).magnitude + b.extents.magnitude + radius);
				if (end < 0)
					continue;
				double tMin = Minimum(gap, end, 100);
				if (gap(tMin) > 1e-5)
					continue;
				double outside = 0, inside = tMin;
				for (int i = 0; i < 60; i++)
				{
					double mid = (outside + inside) / 2;
					if (gap(mid) > 0)
						outside = mid;
					else
						inside = mid;
				}
				if (best == null || outside < bestDistance)
				{
					best = c;
					bestDistance = outside;
				}
			}
			if (best == null)
				return false;
			Vector3 centre = origin + dir * (float)bestDistance;
			hitInfo.collider = best;
			hitInfo.distance = (float)bestDistance;
			hitInfo.point = best.ClosestPoint(centre);
			return true;
		}

		/// <summary>The colliders that touch or lie within the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders(AllLayers))
			{
				if ((position - c.ClosestPoint(position)).magnitude <= radius)
					found.Add(c);
			}
			return found.ToArray();
		}

		/// <summary>True when any collider touches the capsule around the segment start-end.</summary>
		public static bool CheckCapsule(Vector3 start, Vector3 end, float radius)
		{
			foreach (Collider c in Colliders(DefaultRaycastLayers))
			{
				// Distance from the collider along the segment is convex: find its minimum.
				Func<double, double> gap = s =>
				{
					Vector3 p = Vector3.Lerp(start, end, (float)s);
					return (p - c.ClosestPoint(p)).magnitude;
				};
				if (gap(Minimum(gap, 1, 60)) <= radius)
					return true;
			}
			return false;
		}

		/// <summary>Where a convex function has its minimum on [0, hi] (ternary search).</summary>
		static double Minimum(Func<double, double> f, double hi, int steps)
		{
			double lo = 0;
			for (int i = 0; i < steps; i++)
			{
				double m1 = lo + (hi - lo) / 3;
				double m2 = hi - (hi - lo) / 3;
				if (f(m1) <= f(m2))
					hi = m2;
				else
					lo = m1;
			}
			return (lo + hi) / 2;
		}
	}
}
