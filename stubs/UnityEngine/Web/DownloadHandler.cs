// Stand-in for UnityEngine.Networking.DownloadHandler (Unity engine): the body of a request as text.
namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal UnityWebRequest request;

		internal DownloadHandler()
		{
		}

		/// <summary>The body as UTF-8 text once the request is done; empty before or without a body.</summary>
		public string text { get { return WebFetch.Decode(request.Data); } }
	}
}
