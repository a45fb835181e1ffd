// Stand-in for UnityEngine.Collider (Unity engine): the members src/ uses, plus the shape queries Physics needs.
namespace UnityEngine
{
	/// <summary>
	/// Base of the collider shapes. Each shape answers in world space, from its transform's
	/// position, rotation and lossyScale.
	/// </summary>
	public abstract class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }

		/// <summary>The world axis-aligned box around the shape.</summary>
		public Bounds bounds { get { return WorldBounds(); } }

		internal abstract Bounds WorldBounds();

		/// <summary>False for a collider with nothing to collide with (a mesh collider without a mesh).</summary>
		internal virtual bool hasShape { get { return true; } }

		/// <summary>The point of the shape nearest to p (p itself when inside).</summary>
		internal abstract Vector3 ClosestPoint(Vector3 p);

		/// <summary>
		/// Distance along a ray (unit direction) to where it enters the shape. A ray that starts
		/// inside the shape does not hit it.
		/// </summary>
		internal abstract bool RaycastShape(Vector3 origin, Vector3 direction, out float distance);

		/// <summary>Ray against an oriented box (centre, unit axes, half extents): the slab test.</summary>
		internal static bool RaycastBox(Vector3 origin, Vector3 direction, Vector3 c, Vector3 ax, Vector3 ay, Vector3 az, Vector3 half, out float distance)
		{
			distance = 0f;
			Vector3 rel = origin - c;
			double tmin = double.NegativeInfinity;
			double tmax = double.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				Vector3 axis = i == 0 ? ax : i == 1 ? ay : az;
				double h = i == 0 ? half.x : i == 1 ? half.y : half.z;
				double e = Vector3.Dot(axis, rel);
				double f = Vector3.Dot(axis, direction);
				if (System.Math.Abs(f) < 1e-9)
				{
					if (e < -h || e > h)
						return false;
					continue;
				}
				double t1 = (-h - e) / f;
				double t2 = (h - e) / f;
				if (t1 > t2)
				{
					double tt = t1;
					t1 = t2;
					t2 = tt;
				}
				if (t1 > tmin)
					tmin = t1;
				if (t2 < tmax)
					tmax = t2;
				if (tmin > tmax)
					return false;
			}
			if (tmin < 0)
				return false;
			distance = (float)tmin;
			return true;
		}

		/// <summary>The point of an oriented box nearest to p.</summary>
		internal static Vector3 ClosestPointOnBox(Vector3 p, Vector3 c, Vector3 ax, Vector3 ay, Vector3 az, Vector3 half)
		{
			Vector3 rel = p - c;
			float x = Mathf.Clamp(Vector3.Dot(rel, ax), -half.x, half.x);
			float y = Mathf.Clamp(Vector3.Dot(rel, ay), -half.y, half.y);
			float z = Mathf.Clamp(Vector3.Dot(rel, az), -half.z, half.z);
			return c + ax * x + ay * y + az * z;
		}

		/// <summary>The point of a ball (centre c, radius r) closest to p: p itself when inside.</summary>
		internal static Vector3 ClosestOnBall(Vector3 p, Vector3 c, float r)
		{
			Vector3 d = p - c;
			float m = d.magnitude;
			if (m <= r)
				return p;
			return c + d * (r / m);
		}

		/// <summary>Distance along a ray (unit direction) to where it enters a sphere; false from inside.</summary>
		internal static bool RaycastSphere(Vector3 origin, Vector3 direction, Vector3 c, float r, out float distance)
		{
			distance = 0f;
			Vector3 m = origin - c;
			double b = Vector3.Dot(m, direction);
			double cc = (double)Vector3.Dot(m, m) - (double)r * r;
			if (cc <= 0)
				return false;
			if (b > 0)
				return false;
			double disc = b * b - cc;
			if (disc < 0)
				return false;
			distance = (float)(-b - System.Math.Sqrt(disc));
			return true;
		}
	}
}
