// Stand-in for UnityEngine.Audio.AudioMixer (Unity engine): the members src/ uses. There is no mixer asset: whoever
// builds the scene (a test) gives a mixer its groups through the stand-in's own call AddGroup.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		// The mixer's groups (none unless given).
		private List<AudioMixerGroup> groups = new List<AudioMixerGroup>();
		private Dictionary<string, float> exposed = new Dictionary<string, float>();

		public AudioMixer()
		{
		}

		public void AddGroup(AudioMixerGroup group)
		{
			groups.Add(group);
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
