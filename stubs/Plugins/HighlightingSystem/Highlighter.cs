// Stand-in for HighlightingSystem.Highlighter (Highlighting System plug-in): holds the values src/ sets; draws nothing.
using UnityEngine;

namespace HighlightingSystem
{
	public class Highlighter : MonoBehaviour
	{
		public bool overlay;
		public bool occluder;

		/// <summary>The colour of the last Hover.</summary>
		public Color hoverColor { get; private set; }

		/// <summary>Set by SetDirty (the renderers would be collected again).</summary>
		public bool dirty { get; private set; }

		public void Hover(Color color)
		{
			hoverColor = color;
		}

		public void SetDirty()
		{
			dirty = true;
		}
	}
}
