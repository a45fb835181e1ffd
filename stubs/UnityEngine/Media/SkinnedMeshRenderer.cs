// Stand-in for UnityEngine.SkinnedMeshRenderer (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
