// Stand-in for UnityEngine.Mesh (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class Mesh : Object
	{
		private Vector3[] verts = new Vector3[0];
		private int[] tris = new int[0];

		// The mesh filter this mesh was instanced for by MeshFilter.mesh, if any.
		internal MeshFilter owner;

		// A blank placeholder, as an asset bundle gives for missing art.
		public Mesh()
		{
		}

		internal Mesh(Mesh source)
		{
			verts = source.verts;
			tris = source.tris;
			name = source.name;
		}

		// Both arrays are copies, as in Unity: change them and assign them back.
		public Vector3[] vertices
		{
			get { return (Vector3[])verts.Clone(); }
			set { verts = (Vector3[])value.Clone(); }
		}

		public int[] triangles
		{
			get { return (int[])tris.Clone(); }
			set { tris = (int[])value.Clone(); }
		}

		// Bounds and normals are not kept: nothing reads them.
		public void RecalculateBounds()
		{
		}

		public void RecalculateNormals()
		{
		}
	}
}
