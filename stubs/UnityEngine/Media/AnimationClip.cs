// Stand-in for UnityEngine.AnimationClip (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		// Seconds; a blank placeholder clip has no length.
		internal float length { get; set; }

		public AnimationClip()
		{
		}
	}
}
