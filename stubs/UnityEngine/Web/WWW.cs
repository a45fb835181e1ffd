// Stand-in for UnityEngine.WWW (Unity engine): the members src/ uses; a GET that starts when it is made.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly string url;
		readonly WebFetch fetch = new WebFetch();
		AssetBundle bundle;
		Texture2D tex;

		public WWW(string url)
			: this(url, false, default(Hash128))
		{
		}

		WWW(string url, bool cacheable, Hash128 hash)
		{
			this.url = url;
			byte[] cached = cacheable ? Caching.Find(url, hash) : null;
			if (cached != null)
				fetch = WebFetch.Completed(cached);
			else
				fetch.Start(url, 0, cacheable ? (Action<byte[]>)(data => Caching.Store(url, hash, data)) : null);
		}

		/// <summary>A bundle download kept in Caching under the version (as the hash 0,0,0,version).</summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			Hash128 hash = new Hash128(0, 0, 0, (uint)version);
			return new WWW(url, hash.isValid, hash);
		}

		public bool isDone { get { return fetch.Done; } }
		public float progress { get { return fetch.Progress; } }

		/// <summary>Null while running or after success; the error text otherwise (HTTP errors included).</summary>
		public string error { get { return fetch.Done ? fetch.Error : null; } }

		/// <summary>The body as UTF-8 text; empty while running or without a body.</summary>
		public string text { get { return fetch.Done ? WebFetch.Decode(fetch.Data) : string.Empty; } }

		/// <summary>A blank texture named after the URL's file (images are not decoded).</summary>
		public Texture2D texture
		{
			get
			{
				if (tex == null)
				{
					tex = new Texture2D(2, 2);
					tex.name = Path.GetFileNameWithoutExtension(WebFetch.FileName(url));
				}
				return tex;
			}
		}

		/// <summary>Images are not decoded: the texture is left as it is.</summary>
		public void LoadImageIntoTexture(Texture2D tex)
		{
		}

		/// <summary>A blank clip named after the URL's file.</summary>
		public AudioClip GetAudioClip(bool threeD, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = Path.GetFileNameWithoutExtension(WebFetch.FileName(url));
			return clip;
		}

		/// <summary>The bundle made from the downloaded text (format in AssetBundle.cs); null while running or after an error.</summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (!fetch.Done || fetch.Error != null || fetch.Data == null)
					return null;
				if (bundle == null)
					bundle = new AssetBundle(WebFetch.FileName(url), fetch.Data);
				return bundle;
			}
		}

		public void Dispose()
		{
			fetch.Abort();
		}
	}
}
