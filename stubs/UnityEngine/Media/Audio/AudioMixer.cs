// Stand-in for UnityEngine.Audio.AudioMixer (Unity engine): the members src/ uses.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		// The mixer's groups (none unless given: there is no mixer asset).
		internal AudioMixerGroup[] groups = new AudioMixerGroup[0];
		private Dictionary<string, float> exposed = new Dictionary<string, float>();

		public AudioMixer()
		{
		}

		// Groups whose name contains subPath; an empty subPath matches every group.
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			List<AudioMixerGroup> found = new List<AudioMixerGroup>();
			foreach (AudioMixerGroup group in groups)
			{
				if (string.IsNullOrEmpty(subPath) || group.name.Contains(subPath)) found.Add(group);
			}
			return found.ToArray();
		}

		// Only a parameter that has been set has a value.
		public bool GetFloat(string name, out float value)
		{
			return exposed.TryGetValue(name, out value);
		}

		public bool SetFloat(string name, float value)
		{
			exposed[name] = value;
			return true;
		}
	}
}
