// Stand-in for UnityEngine.GUIStyle (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyleState normal { get; } = new GUIStyleState();

		// A style named by a string ("box"); nothing is drawn, so the name only makes a plain style.
		public static implicit operator GUIStyle(string str)
		{
			return new GUIStyle();
		}
	}
}
