// Stand-in for UnityEngine.TextAsset (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		// A blank placeholder, as an asset bundle gives for missing art.
		public TextAsset()
		{
			text = string.Empty;
		}

		public string text { get; internal set; }
	}
}
