// Stand-in for Holoville.HOTween.TweenDelegate (HOTween plug-in): the callback type of OnComplete.
namespace Holoville.HOTween
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}
