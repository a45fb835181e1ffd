// Stand-in for UnityEngine.SceneManagement (Unity engine): scene loads by name. Scenes hold no content here; the
// build list is read from the game's own UnityConstants.Scenes (start 0, empty 1), any other scene is numbered -1
// as Unity numbers scenes loaded from asset bundles.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public static class SceneManager
	{
		static string loadedName;
		static Dictionary<string, int> buildScenes;

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			return StandInPlayer.RequestSceneLoad(sceneName);
		}

		internal static string LoadedSceneName
		{
			get { return loadedName ?? NameOf(0); }
		}

		internal static void ResetScene()
		{
			loadedName = null;
		}

		internal static int SetLoaded(string name)
		{
			loadedName = name;
			int index;
			return BuildScenes().TryGetValue(name, out index) ? index : -1;
		}

		internal static string NameOf(int buildIndex)
		{
			foreach (KeyValuePair<string, int> scene in BuildScenes())
				if (scene.Value == buildIndex)
					return scene.Key;
			throw new ArgumentException("Scene with build index " + buildIndex + " is not in the build");
		}

		static Dictionary<string, int> BuildScenes()
		{
			if (buildScenes != null)
				return buildScenes;
			Dictionary<string, int> scenes = new Dictionary<string, int>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType("UnityConstants.Scenes", false);
				if (t == null)
					continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static))
					if (f.IsLiteral && f.FieldType == typeof(int))
						scenes[f.Name] = (int)f.GetRawConstantValue();
			}
			buildScenes = scenes;
			return scenes;
		}
	}
}
