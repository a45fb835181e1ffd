// Stand-in for UnityEngine.Networking.DownloadHandlerAudioClip (Unity engine): the clip a request downloaded.
using System.IO;

namespace UnityEngine.Networking
{
	public class DownloadHandlerAudioClip : DownloadHandler
	{
		AudioClip clip;

		internal DownloadHandlerAudioClip()
		{
		}

		/// <summary>A blank clip named after the URL's file (without extension), or null while running or after an error.</summary>
		public static AudioClip GetContent(UnityWebRequest www)
		{
			DownloadHandlerAudioClip handler = www.downloadHandler as DownloadHandlerAudioClip;
			if (handler == null || www.Data == null || www.error != null)
				return null;
			if (handler.clip == null)
			{
				handler.clip = new AudioClip();
				handler.clip.name = Path.GetFileNameWithoutExtension(WebFetch.FileName(www.Url));
			}
			return handler.clip;
		}
	}
}
