// Stand-in for UnityEngine.AudioClip (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// A blank placeholder, as an asset bundle gives for missing art: no sound, ready at once.
		public AudioClip()
		{
			isReadyToPlay = true;
		}

		public float length { get; internal set; }
		public bool isReadyToPlay { get; internal set; }

		// The sound data is whatever the clip was made with; there is nothing more to load.
		public bool LoadAudioData()
		{
			return true;
		}
	}
}
