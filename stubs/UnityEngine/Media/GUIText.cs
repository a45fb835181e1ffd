// Stand-in for UnityEngine.GUIText (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text { get; set; }
		public Vector2 pixelOffset { get; set; }
	}
}
