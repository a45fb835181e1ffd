// Stand-in for UnityEngine.GUILayout (Unity engine): the members src/ uses. Nothing is drawn.
namespace UnityEngine
{
	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
		}
	}
}
