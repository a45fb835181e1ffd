// Stand-in for UnityEngine.GUISkin (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class GUISkin : Object
	{
		public GUISkin()
		{
		}

		public GUIStyle label { get; } = new GUIStyle();
	}
}
