using UnityEngine;
using UnityToolbag;

/// <summary>
/// The objects the start scene holds, with their scripts. Scene content (the GUI's children, the
/// windows) is not built here: whoever has some puts it under roots named "GUI" and "Windows"
/// before the start, and the scripts are added to those roots.
/// </summary>
public static class StartScene
{
	public static void Create()
	{
		new GameObject("UltraConnection").AddComponent<UltraConnection>();
		new GameObject("sgeControler").AddComponent<sgeControler>();
		new GameObject("SoundsManager").AddComponent<SoundsManager>();
		// cTime is declared inside hsUtils.cs and nothing adds it, so the start holds it, as the
		// start scene would.
		GameObject main = Kept("Main");
		main.AddComponent<cTime>();
		main.AddComponent<Dispatcher>();
		main.AddComponent<AssetsCtrl>();
		main.AddComponent<GameController>();
		Kept("GUI").AddComponent<GUIGameController>();
		Kept("Windows").AddComponent<GUIWindowsCtrl>();
	}

	static GameObject Kept(string name)
	{
		GameObject go = GameObject.Find(name) ?? new GameObject(name);
		go.AddComponent<DontDestroyOnLoad>();
		return go;
	}
}
