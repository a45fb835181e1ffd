// Stand-in for UnityEngine.Bounds (Unity engine): the members src/ uses, an axis-aligned box.
namespace UnityEngine
{
	public struct Bounds
	{
		internal Vector3 center;
		internal Vector3 extents;

		internal Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		internal Vector3 min { get { return center - extents; } }

		public Vector3 max { get { return center + extents; } }

		/// <summary>The bounds grown to hold point.</summary>
		internal void Encapsulate(Vector3 point)
		{
			Vector3 lo = min;
			Vector3 hi = max;
			lo = new Vector3(System.Math.Min(lo.x, point.x), System.Math.Min(lo.y, point.y), System.Math.Min(lo.z, point.z));
			hi = new Vector3(System.Math.Max(hi.x, point.x), System.Math.Max(hi.y, point.y), System.Math.Max(hi.z, point.z));
			center = (lo + hi) * 0.5f;
			extents = (hi - lo) * 0.5f;
		}
	}
}
