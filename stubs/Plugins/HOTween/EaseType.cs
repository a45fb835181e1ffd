// Stand-in for Holoville.HOTween.EaseType (HOTween plug-in): the eases src/ uses.
namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear,
		EaseOutQuart,
		EaseInOutQuart,
		EaseInBack
	}
}
