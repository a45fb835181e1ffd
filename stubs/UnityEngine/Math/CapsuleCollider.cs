// Stand-in for UnityEngine.CapsuleCollider (Unity engine): the members src/ uses.
namespace UnityEngine
{
	/// <summary>A capsule along local X (direction 0), Y (1) or Z (2).</summary>
	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public int direction = 1;
		public float height = 2f;
		/// <summary>
		/// radius is internal here, so code outside this assembly cannot set it, unlike Unity's
		/// public radius.
		/// </summary>
		internal float radius = 0.5f;

		/// <summary>The world segment between the two end-sphere centres, and the radius.</summary>
		void Frame(out Vector3 a, out Vector3 b, out float r)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			float sx = System.Math.Abs(s.x), sy = System.Math.Abs(s.y), sz = System.Math.Abs(s.z);
			Vector3 local;
			float along;
			if (direction == 0)
			{
				local = Vector3.right;
				along = sx;
				r = radius * System.Math.Max(sy, sz);
			}
			else if (direction == 2)
			{
				local = Vector3.forward;
				along = sz;
				r = radius * System.Math.Max(sx, sy);
			}
			else
			{
				local = Vector3.up;
				along = sy;
				r = radius * System.Math.Max(sx, sz);
			}
			float halfLine = System.Math.Max(height * along * 0.5f - r, 0f);
			Vector3 c = t.TransformPoint(center);
			Vector3 axis = t.rotation * local;
			a = c - axis * halfLine;
			b = c + axis * halfLine;
		}

		static Vector3 ClosestOnSegment(Vector3 p, Vector3 a, Vector3 b)
		{
			Vector3 ab = b - a;
			float l2 = ab.sqrMagnitude;
			if (l2 < 1e-12f)
				return a;
			float s = Mathf.Clamp01(Vector3.Dot(p - a, ab) / l2);
			return a + ab * s;
		}

		internal override Bounds WorldBounds()
		{
			Vector3 a, b;
			float r;
			Frame(out a, out b, out r);
			Bounds box = new Bounds(a, Vector3.zero);
			box.Encapsulate(b);
			box.extents = box.extents + new Vector3(r, r, r);
			return box;
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 a, b;
			float r;
			Frame(out a, out b, out r);
			return ClosestOnBall(p, ClosestOnSegment(p, a, b), r);
		}

		internal override bool RaycastShape(Vector3 origin, Vector3 direction, out float distance)
		{
			Vector3 a, b;
			float r;
			Frame(out a, out b, out r);
			distance = 0f;
			if ((origin - ClosestOnSegment(origin, a, b)).magnitude <= r)
				return false;
			// The capsule is the union of the side of the cylinder and the two end spheres: the
			// ray enters it where it first enters one of them.
			bool hit = false;
			float best = float.MaxValue;
			float t;
			if (RaycastSphere(origin, direction, a, r, out t) && t < best)
			{
				best = t;
				hit = true;
			}
			if (RaycastSphere(origin, direction, b, r, out t) && t < best)
			{
				best = t;
				hit = true;
			}
			Vector3 ab = b - a;
			float len = ab.magnitude;
			if (len > 1e-6f)
			{
				Vector3 axis = ab / len;
				Vector3 m = origin - a;
				Vector3 dp = direction - axis * Vector3.Dot(direction, axis);
				Vector3 mp = m - axis * Vector3.Dot(m, axis);
				double qa = Vector3.Dot(dp, dp);
				double qb = Vector3.Dot(mp, dp);
				double qc = (double)Vector3.Dot(mp, mp) - (double)r * r;
				double disc = qb * qb - qa * qc;
				if (qa > 1e-12 && disc >= 0)
				{
					double tc = (-qb - System.Math.Sqrt(disc)) / qa;
					double along = Vector3.Dot(m, axis) + Vector3.Dot(direction, axis) * tc;
					if (tc >= 0 && along >= 0 && along <= len && tc < best)
					{
						best = (float)tc;
						hit = true;
					}
				}
			}
			distance = best;
			return hit;
		}
	}
}
