// Stand-in for UnityEngine.AssetBundle (Unity engine): the members src/ uses; the art is missing, assets are blank placeholders.
//
// Bundle format (what the stand-in server serves as a bundle's bytes): UTF-8 text, one entry a line;
// lines are trimmed and empty lines skipped.
//   - a line "bundle: <name>" names a bundle listed by this bundle's manifest;
//   - any other line is an asset name, bare ("Tree") or as a path ("assets/world/tree.prefab").
// A manifest bundle (served at <platform>/<m>/<m>) holds the asset line "AssetBundleManifest" and one
// "bundle:" line per bundle, for example:
//   AssetBundleManifest
//   bundle: sounds
//   bundle: animations
// Bundle names are lowercase, as AssetsCtrl requests them lowercased. A bundle's hash in the manifest is
// derived from the manifest text and the bundle name, so a changed manifest makes the bundles download again.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly string text;
		readonly List<string> assets = new List<string>();
		readonly List<string> bundles = new List<string>();
		readonly Dictionary<string, GameObject> gameObjects = new Dictionary<string, GameObject>();
		readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
		bool unloaded;

		/// <summary>A bundle named after the last path segment of its URL, from the downloaded text.</summary>
		internal AssetBundle(string name, byte[] data)
		{
			this.name = name;
			text = WebFetch.Decode(data);
			foreach (string raw in text.Split('\n'))
			{
				string line = raw.Trim();
				if (line == string.Empty)
					continue;
				if (line.StartsWith("bundle:", StringComparison.Ordinal))
				{
					string b = line.Substring("bundle:".Length).Trim();
					if (b != string.Empty)
						bundles.Add(b);
				}
				else
				{
					assets.Add(line);
				}
			}
		}

		/// <summary>
		/// The list entry for a name: the entry equal to it, else the entry whose file name without
		/// extension equals it; case is ignored. Null when none.
		/// </summary>
		string Find(string assetName)
		{
			if (unloaded || assetName == null)
				return null;
			foreach (string e in assets)
				if (string.Equals(e, assetName, StringComparison.OrdinalIgnoreCase))
					return e;
			foreach (string e in assets)
				if (string.Equals(Path.GetFileNameWithoutExtension(e), assetName, StringComparison.OrdinalIgnoreCase))
					return e;
			return null;
		}

		public bool Contains(string name)
		{
			return Find(name) != null;
		}

		public string[] GetAllAssetNames()
		{
			return unloaded ? new string[0] : assets.ToArray();
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			string entry = Find(name);
			if (entry == null)
				return null;
			return (T)Placeholder(entry, name, typeof(T));
		}

		/// <summary>Every asset of the list as a placeholder of the type, named after its file name without extension.</summary>
		public Object[] LoadAllAssets(Type type)
		{
			if (unloaded)
				return new Object[0];
			List<Object> all = new List<Object>();
			foreach (string e in assets)
				all.Add(Placeholder(e, Path.GetFileNameWithoutExtension(e), type));
			return all.ToArray();
		}

		/// <summary>Marks the bundle unloaded: it then holds no assets. Placeholders already given out stay.</summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			unloaded = true;
		}

		/// <summary>
		/// The blank asset for a list entry, made once per entry and type. GameObjects and components sit
		/// on one prefab-like GameObject per entry, outside the scene.
		/// </summary>
		Object Placeholder(string entry, string name, Type type)
		{
			string key = entry + "\n" + type.FullName;
			Object o;
			if (placeholders.TryGetValue(key, out o) && o != null)
				return o;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go;
				if (!gameObjects.TryGetValue(entry, out go) || go == null)
				{
					go = GameObject.CreateAsset(name);
					gameObjects[entry] = go;
				}
				if (type == typeof(GameObject))
					o = go;
				else if (type == typeof(Transform))
					o = go.transform;
				else
					o = go.AddComponent(type);
			}
			else if (type == typeof(AssetBundleManifest))
			{
				o = new AssetBundleManifest(bundles.ToArray(), text);
				o.name = name;
			}
			else
			{
				o = (Object)Activator.CreateInstance(type, true);
				o.name = name;
			}
			placeholders[key] = o;
			return o;
		}
	}
}
