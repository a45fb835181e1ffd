// Stand-in for UnityEngine.MeshCollider (Unity engine): the members src/ uses; queries use the box around the mesh.
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		public bool convex;
		public Mesh sharedMesh;

		internal override bool hasShape
		{
			get
			{
				if (sharedMesh == null)
					return false;
				Vector3[] v = sharedMesh.vertices;
				return v != null && v.Length > 0;
			}
		}

		/// <summary>The world box around the mesh's vertices (a point at the position without a mesh).</summary>
		internal override Bounds WorldBounds()
		{
			Transform t = transform;
			if (!hasShape)
				return new Bounds(t.position, Vector3.zero);
			Vector3[] v = sharedMesh.vertices;
			Bounds box = new Bounds(t.TransformPoint(v[0]), Vector3.zero);
			for (int i = 1; i < v.Length; i++)
				box.Encapsulate(t.TransformPoint(v[i]));
			return box;
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Bounds box = WorldBounds();
			return ClosestPointOnBox(p, box.center, Vector3.right, Vector3.up, Vector3.forward, box.extents);
		}

		internal override bool RaycastShape(Vector3 origin, Vector3 direction, out float distance)
		{
			Bounds box = WorldBounds();
			return RaycastBox(origin, direction, box.center, Vector3.right, Vector3.up, Vector3.forward, box.extents, out distance);
		}
	}
}
