// Stand-in for UnityEngine.GUI (Unity engine): the members src/ uses. Nothing is drawn and nothing is clicked.
namespace UnityEngine
{
	public static class GUI
	{
		public static GUISkin skin { get; } = new GUISkin();

		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		public static void Label(Rect position, string text)
		{
		}

		// Nothing is typed, so the text comes back as it was.
		public static string TextField(Rect position, string text)
		{
			return text;
		}
	}
}
