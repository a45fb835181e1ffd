// Stand-in for UnityEngine.AssetBundleManifest (Unity engine): the bundles a manifest bundle lists (format in AssetBundle.cs).
using System;

namespace UnityEngine
{
	public class AssetBundleManifest : Object
	{
		readonly string[] bundles;
		readonly string text;

		internal AssetBundleManifest(string[] bundles, string text)
		{
			this.bundles = bundles;
			this.text = text;
		}

		public string[] GetAllAssetBundles()
		{
			return (string[])bundles.Clone();
		}

		/// <summary>Derived from the manifest text and the name (case ignored); all zero for a name the manifest lacks.</summary>
		public Hash128 GetAssetBundleHash(string assetBundleName)
		{
			foreach (string b in bundles)
				if (string.Equals(b, assetBundleName, StringComparison.OrdinalIgnoreCase))
					return Hash128.Of(text + "\n" + b.ToLowerInvariant());
			return default(Hash128);
		}
	}
}
