// Stand-in for UnityEngine.GUILayoutOption (Unity engine): the option type of GUILayout's params arrays.
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption()
		{
		}
	}
}
