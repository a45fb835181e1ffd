// Stand-in for UnityEngine.BoxCollider (Unity engine): the members src/ uses; a box turned with its transform.
namespace UnityEngine
{
	/// <summary>
	/// Rebuilds the oriented box from its transform on each query; size and center are plain fields
	/// here, where Unity's are properties.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		void Frame(out Vector3 c, out Vector3 ax, out Vector3 ay, out Vector3 az, out Vector3 half)
		{
			Transform t = transform;
			Quaternion q = t.rotation;
			Vector3 s = t.lossyScale;
			c = t.TransformPoint(center);
			ax = q * Vector3.right;
			ay = q * Vector3.up;
			az = q * Vector3.forward;
			half = new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), System.Math.Abs(size.z * s.z)) * 0.5f;
		}

		internal override Bounds WorldBounds()
		{
			Vector3 c, ax, ay, az, half;
			Frame(out c, out ax, out ay, out az, out half);
			Vector3 e = new Vector3(
				System.Math.Abs(ax.x) * half.x + System.Math.Abs(ay.x) * half.y + System.Math.Abs(az.x) * half.z,
				System.Math.Abs(ax.y) * half.x + System.Math.Abs(ay.y) * half.y + System.Math.Abs(az.y) * half.z,
				System.Math.Abs(ax.z) * half.x + System.Math.Abs(ay.z) * half.y + System.Math.Abs(az.z) * half.z);
			return new Bounds(c, e * 2f);
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 c, ax, ay, az, half;
			Frame(out c, out ax, out ay, out az, out half);
			return ClosestPointOnBox(p, c, ax, ay, az, half);
		}

		internal override bool RaycastShape(Vector3 origin, Vector3 direction, out float distance)
		{
			Vector3 c, ax, ay, az, half;
			Frame(out c, out ax, out ay, out az, out half);
			return RaycastBox(origin, direction, c, ax, ay, az, half, out distance);
		}
	}
}
