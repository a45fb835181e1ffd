// Stand-in for UnityEngine.SphereCollider (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		internal Vector3 center = Vector3.zero;

		public float radius = 0.5f;

		/// <summary>Centre in world space; the radius scales with the largest scale axis.</summary>
		void Frame(out Vector3 c, out float r)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			c = t.TransformPoint(center);
			r = radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
		}

		internal override Bounds WorldBounds()
		{
			Vector3 c;
			float r;
			Frame(out c, out r);
			return new Bounds(c, new Vector3(r, r, r) * 2f);
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 c;
			float r;
			Frame(out c, out r);
			return ClosestOnBall(p, c, r);
		}

		internal override bool RaycastShape(Vector3 origin, Vector3 direction, out float distance)
		{
			Vector3 c;
			float r;
			Frame(out c, out r);
			return RaycastSphere(origin, direction, c, r, out distance);
		}
	}
}
