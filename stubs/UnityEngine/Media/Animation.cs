// Stand-in for UnityEngine.Animation (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		// The clips the component holds (none unless given: there is no art).
		internal AnimationClip[] clips = new AnimationClip[0];
		private AnimationClip playing;
		private float started;

		public bool playAutomatically { get; set; } = true;

		public bool isPlaying
		{
			get { return playing != null && Time.time - started < playing.length; }
		}

		public AnimationClip GetClip(string name)
		{
			foreach (AnimationClip clip in clips)
			{
				if (clip != null && clip.name == name) return clip;
			}
			return null;
		}

		// Plays the default clip, the first one held.
		public bool Play()
		{
			return Begin(clips.Length > 0 ? clips[0] : null);
		}

		public bool Play(string animation)
		{
			return Begin(GetClip(animation));
		}

		private bool Begin(AnimationClip clip)
		{
			if (clip == null) return false;
			playing = clip;
			started = Time.time;
			return true;
		}
	}
}
