using System;
using System.IO;
using UnityEngine;
using Xunit;

[CollectionDefinition("Game", DisableParallelization = true)]
public class GameCollection
{
}

/// <summary>
/// Tests share the game's static singletons, so they run one at a time; each starts on an empty
/// scene with its own PlayerPrefs file.
/// </summary>
[Collection("Game")]
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
		StandInPlayer.Reset();
	}

	public virtual void Dispose()
	{
		StandInPlayer.Reset();
	}

	/// <summary>The loading screen GUIGameController writes to (Loading/Nazwa, Procent, Screen), its scripts off.</summary>
	protected static GUIGameController LoadingScreen()
	{
		GameObject root = new GameObject("GUI");
		Transform loading = Child(root.transform, "Loading");
		Child(loading, "Nazwa").gameObject.AddComponent<UILabel>();
		Child(loading, "Procent").gameObject.AddComponent<UILabel>();
		Child(loading, "Screen").gameObject.AddComponent<UISprite>().atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
		GUIGameController gui = root.AddComponent<GUIGameController>();
		gui.enabled = false;
		return gui;
	}

	protected static Transform Child(Transform parent, string name)
	{
		Transform t = new GameObject(name).transform;
		t.SetParent(parent);
		return t;
	}
}
