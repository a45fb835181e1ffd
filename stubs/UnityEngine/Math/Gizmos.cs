// Stand-in for UnityEngine.Gizmos (Unity engine): the members src/ uses; it holds the values set and draws nothing.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}
}
