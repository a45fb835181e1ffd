// Stand-in for UnityEngine.Networking.UnityWebRequest (Unity engine): the members src/ uses.
using System;

namespace UnityEngine.Networking
{
	/// <summary>
	/// A GET run by WebFetch once SendWebRequest is called. Asset bundle requests with a valid hash are
	/// served from Caching when that version was downloaded before, and stored there after a download.
	/// </summary>
	public class UnityWebRequest : IDisposable
	{
		readonly string url;
		readonly bool cacheable;
		readonly Hash128 hash;
		WebFetch fetch;

		/// <summary>Seconds for the whole request; 0 means no limit.</summary>
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; private set; }

		internal UnityWebRequest(string url, DownloadHandler handler)
			: this(url, handler, false, default(Hash128))
		{
		}

		UnityWebRequest(string url, DownloadHandler handler, bool cacheable, Hash128 hash)
		{
			this.url = url;
			this.cacheable = cacheable;
			this.hash = hash;
			downloadHandler = handler;
			handler.request = this;
		}

		internal string Url { get { return url; } }
		internal byte[] Data { get { return fetch != null && fetch.Done ? fetch.Data : null; } }

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri, new DownloadHandler());
		}

		public static UnityWebRequest GetAssetBundle(string uri, uint crc)
		{
			return new UnityWebRequest(uri, new DownloadHandlerAssetBundle());
		}

		public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc)
		{
			return new UnityWebRequest(uri, new DownloadHandlerAssetBundle(), hash.isValid, hash);
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (fetch == null)
			{
				byte[] cached = cacheable ? Caching.Find(url, hash) : null;
				if (cached != null)
				{
					fetch = WebFetch.Completed(cached);
				}
				else
				{
					fetch = new WebFetch();
					Action<byte[]> store = null;
					if (cacheable)
						store = data => Caching.Store(url, hash, data);
					fetch.Start(url, timeout, store);
				}
			}
			return new UnityWebRequestAsyncOperation(this);
		}

		public bool isDone { get { return fetch != null && fetch.Done; } }
		public bool isNetworkError { get { return isDone && fetch.NetworkError; } }
		public bool isHttpError { get { return isDone && fetch.HttpError; } }
		public string error { get { return isDone ? fetch.Error : null; } }
		public float downloadProgress { get { return fetch != null ? fetch.Progress : 0f; } }
		public ulong downloadedBytes { get { return fetch != null ? (ulong)fetch.Received : 0UL; } }

		public void Abort()
		{
			if (fetch != null)
				fetch.Abort();
		}

		public void Dispose()
		{
			Abort();
		}
	}
}
