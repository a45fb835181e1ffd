// Stand-in for Holoville.HOTween.Plugins.PlugSetColor (HOTween plug-in): tweens a material colour (_Color is Material.color).
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	public class PlugSetColor : ABSTweenPlugin
	{
		public enum ColorName
		{
			_Color
		}

		internal ColorName colorName = ColorName._Color;

		public PlugSetColor(Color endValue) : base(endValue)
		{
		}

		public PlugSetColor Property(ColorName name)
		{
			colorName = name;
			return this;
		}
	}
}
