// Stand-in for UnityEngine.RuntimeAnimatorController (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController()
		{
		}
	}
}
