// Stand-in for UnityEngine.Vector4 (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;
	}
}
