// Stand-in for UnityEngine.MeshFilter (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }

		// Reading mesh gives this filter its own copy of the shared mesh, made once.
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null || sharedMesh.owner != this)
				{
					Mesh copy = sharedMesh != null ? new Mesh(sharedMesh) : new Mesh();
					if (sharedMesh != null) copy.name = sharedMesh.name + " Instance";
					copy.owner = this;
					sharedMesh = copy;
				}
				return sharedMesh;
			}
		}
	}
}
