// Stand-in for UnityEngine.AudioSource (Unity engine): the members src/ uses.
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		// The clip last given to PlayOneShot.
		internal AudioClip lastOneShot;

		public AudioClip clip { get; set; }
		// Set by Play when there is a clip, cleared by Stop; no sound is made, so a clip never ends by itself.
		public bool isPlaying { get; private set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1f;
		public float spatialBlend { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;
		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			lastOneShot = clip;
		}

		// As in Unity: a temporary object at the point plays the clip and goes when the clip's length has passed.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.spatialBlend = 1f;
			source.Play();
			Object.DestroyObject(go, clip != null ? clip.length : 0f);
		}
	}
}
