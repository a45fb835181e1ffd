// Stand-in for UnityEngine.Application (Unity engine): level loads, Quit and OpenURL (recorded by the player loop),
// and the settings src reads.
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;
		public static bool runInBackground;

		public static void LoadLevel(int index)
		{
			SceneManager.LoadSceneAsync(SceneManager.NameOf(index));
		}

		public static void LoadLevel(string name)
		{
			SceneManager.LoadSceneAsync(name);
		}

		public static string loadedLevelName
		{
			get { return SceneManager.LoadedSceneName; }
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
			StandInPlayer.OpenUrl(url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			StandInPlayer.Quit();
		}

		public static string dataPath
		{
			get { return Path.Combine(Directory.GetCurrentDirectory(), "Data"); }
		}

		/// <summary>
		/// Fixed in this stub, as is English below; Unity reports the real platform and system
		/// language.
		/// </summary>
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}
	}
}
