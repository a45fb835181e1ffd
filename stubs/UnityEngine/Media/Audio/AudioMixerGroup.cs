// Stand-in for UnityEngine.Audio.AudioMixerGroup (Unity engine): the members src/ uses.
namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
		public AudioMixerGroup()
		{
		}
	}
}
