// Stand-in for UnityEngine.ScriptableObject (Unity engine): the base of src/'s data assets.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
