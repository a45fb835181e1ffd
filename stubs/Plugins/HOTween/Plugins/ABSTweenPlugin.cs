// Stand-in for Holoville.HOTween.Plugins.ABSTweenPlugin (HOTween plug-in): a plug-in carries the end value of a property.
namespace Holoville.HOTween.Plugins
{
	public abstract class ABSTweenPlugin
	{
		internal readonly object EndValue;

		internal ABSTweenPlugin(object endValue)
		{
			EndValue = endValue;
		}
	}
}
