// Stand-in for UnityEngine.Networking.DownloadHandlerAssetBundle (Unity engine): the bundle a request downloaded.
namespace UnityEngine.Networking
{
	public class DownloadHandlerAssetBundle : DownloadHandler
	{
		AssetBundle bundle;

		internal DownloadHandlerAssetBundle()
		{
		}

		/// <summary>The bundle (see AssetBundle for the text format), or null while running or after an error.</summary>
		public static AssetBundle GetContent(UnityWebRequest www)
		{
			DownloadHandlerAssetBundle handler = www.downloadHandler as DownloadHandlerAssetBundle;
			byte[] data = www.Data;
			if (handler == null || data == null || www.error != null)
				return null;
			if (handler.bundle == null)
				handler.bundle = new AssetBundle(WebFetch.FileName(www.Url), data);
			return handler.bundle;
		}
	}
}
