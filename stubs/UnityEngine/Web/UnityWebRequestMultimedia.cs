// Stand-in for UnityEngine.Networking.UnityWebRequestMultimedia (Unity engine): the members src/ uses.
namespace UnityEngine.Networking
{
	public static class UnityWebRequestMultimedia
	{
		public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
		{
			return new UnityWebRequest(uri, new DownloadHandlerAudioClip());
		}
	}
}
