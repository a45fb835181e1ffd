// Stand-in for UnityEngine.Light (Unity engine): the members src/ uses; it holds the values set.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float intensity = 1f;
		public LightType type = LightType.Point;
		public int cullingMask = -1;
	}
}
