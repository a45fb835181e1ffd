// Stand-in for UnityEngine.LightType (Unity engine): the members src/ uses, and Point, a light's default.
namespace UnityEngine
{
	public enum LightType
	{
		Directional = 1,
		Point = 2
	}
}
