// Stand-in for UnityEngine.GUIStyleState (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}
}
