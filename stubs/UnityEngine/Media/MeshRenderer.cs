// Stand-in for UnityEngine.MeshRenderer (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
