// Stand-in for UnityEngine.Caching (Unity engine): the asset bundle cache, in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Downloaded bundle bodies by bundle name and hash. A name may be given as the bundle name or as its
	/// URL: the key is the URL's last path segment without query, compared without case.
	/// </summary>
	public static class Caching
	{
		static readonly object gate = new object();
		static readonly Dictionary<string, Dictionary<Hash128, byte[]>> store = new Dictionary<string, Dictionary<Hash128, byte[]>>(StringComparer.OrdinalIgnoreCase);

		public static bool ready { get { return true; } }

		public static bool ClearCachedVersion(string assetBundleName, Hash128 hash)
		{
			lock (gate)
			{
				Dictionary<Hash128, byte[]> versions;
				return store.TryGetValue(WebFetch.FileName(assetBundleName), out versions) && versions.Remove(hash);
			}
		}

		public static void GetCachedVersions(string assetBundleName, List<Hash128> outCachedVersions)
		{
			outCachedVersions.Clear();
			lock (gate)
			{
				Dictionary<Hash128, byte[]> versions;
				if (store.TryGetValue(WebFetch.FileName(assetBundleName), out versions))
					outCachedVersions.AddRange(versions.Keys);
			}
		}

		internal static void Store(string urlOrName, Hash128 hash, byte[] data)
		{
			lock (gate)
			{
				string key = WebFetch.FileName(urlOrName);
				Dictionary<Hash128, byte[]> versions;
				if (!store.TryGetValue(key, out versions))
				{
					versions = new Dictionary<Hash128, byte[]>();
					store[key] = versions;
				}
				versions[hash] = data;
			}
		}

		internal static byte[] Find(string urlOrName, Hash128 hash)
		{
			lock (gate)
			{
				Dictionary<Hash128, byte[]> versions;
				byte[] data;
				if (store.TryGetValue(WebFetch.FileName(urlOrName), out versions) && versions.TryGetValue(hash, out data))
					return data;
				return null;
			}
		}

		/// <summary>Empties the cache (the stand-in's reset between tests).</summary>
		internal static void Reset()
		{
			lock (gate)
				store.Clear();
		}
	}
}
