using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the scene pieces a job looks up: objects by path under a root, each with the components
/// named after a colon, e.g. "BottomGUI/Kasa:UILabel" or "Rank:UISprite/Val:UILabel" (no colon: a
/// bare object). Types are found by name in the game and engine assemblies.
/// </summary>
public static class Scene
{
	public static Transform Add(Transform root, params string[] specs)
	{
		Transform last = root;
		foreach (string spec in specs) {
			Transform t = root;
			foreach (string part in spec.Split('/')) {
				string[] nameTypes = part.Split(':');
				Transform child = t.Find(nameTypes[0]);
				if (child == null) {
					child = new GameObject(nameTypes[0]).transform;
					child.SetParent(t);
				}
				if (nameTypes.Length > 1)
					foreach (string type in nameTypes[1].Split(','))
						if (child.GetComponent(TypeOf(type)) == null)
							child.gameObject.AddComponent(TypeOf(type));
				t = child;
			}
			last = t;
		}
		return last;
	}

	public static Type TypeOf(string name)
	{
		return typeof(UltraConnection).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name)
			?? throw new ArgumentException("no type " + name);
	}

	public static T Get<T>(string path) where T : Component
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		GameObject root = GameObject.Find(parts[0]);
		Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
		return t.GetComponent<T>();
	}

	/// <summary>The root a scene object hangs under ("GUI", "Windows" ...), made on first use.</summary>
	public static Transform Root(string name)
	{
		GameObject go = GameObject.Find(name);
		return go != null ? go.transform : new GameObject(name).transform;
	}

	/// <summary>The loading screen: Loading/Nazwa, Procent, Screen (a sprite with an atlas).</summary>
	public static void Loading()
	{
		Add(Root("GUI"), "Loading/Nazwa:UILabel", "Loading/Procent:UILabel", "Loading/Screen:UISprite");
		Get<UISprite>("GUI/Loading/Screen").atlas = Add(Root("GUI"), "Atlas:UIAtlas").GetComponent<UIAtlas>();
	}

	/// <summary>Everything GUIGameController.Start and the lobby reset look up, with the inspector links set.</summary>
	public static void Hud()
	{
		Loading();
		Transform gui = Root("GUI");
		Add(gui, "MainGUI/Kasa:UILabel", "MainGUI/Tokeny:UILabel", "MainGUI/Gold:UILabel", "TloGUI", "BlackScreen");
		Transform b = Add(gui, "BottomGUI");
		Add(b, "QuickInfoPrefab:QuickInfoButton/Img:UISprite", "PromoPrefab:PromoButton/Img:UISprite", "PromoGrid/Grid:UIGrid",
			"WorldInfoPrefab:ComButton/Type:UISprite", "WorldInfoPrefab/Napis:UISprite", "WorldInfoGrid/Grid:UIGrid",
			"QuickInfoGridContainer/QuickInfoGrid:UIGrid", "Kasa:UILabel", "Tokeny:UILabel", "Gold:UILabel",
			"ExpLabel:UILabel", "AGLabel:UILabel", "ProgressExp:UIProgressBar", "ProgressHP:UIProgressBar", "ProgressAG:UIProgressBar",
			"DailyChallenge/Val:UILabel", "Gratulacje:UILabel", "WorldQuest/Progress:UISprite", "WorldQuest/Glow", "TopPolice",
			"DragBron:UISprite/Val:UILabel", "Spray/Val:UILabel", "Rank:UISprite/Val:UILabel", "HPP:UIProgressBar,HPPCtrl",
			"WinSay:UIInput", "WorldName:UILabel", "GameLog:UITextList", "Chat:ChatCtrl", "ChatInput:UIInput", "ChatPanels/Panel0:UITextList",
			"Zegar:UILabel", "Wynik", "WynikPro", "WynikSides", "BT_T1v1/Val:UILabel", "BT_T1v1/ImgBW", "BT_T1v1/ImgWait",
			"BT_F1v1/Val:UILabel", "BT_F1v1/ImgBW", "BT_F1v1/ImgWait", "BT_Exit");
		foreach (string dop in new[] { "DopAtak", "DopObrona", "DopZdrowie", "DopSpeed", "RedFlare" })
			Add(b, dop + "/Progress:UISprite,SimpleTimer", dop + "/Val:UILabel");
		for (int i = 2; i <= 5; i++)
			Add(b, "Atak" + i + "/OnOff", "Atak" + i + "/Pasek:UISprite,SimpleTimer", "Atak" + i + "/Val:UILabel");
		foreach (string premium in new[] { "PremiumKasa", "PremiumPD", "PremiumTR" }) {
			DayTimeCounter counter = Add(b, premium + ":DayTimeCounter").GetComponent<DayTimeCounter>();
			counter.Label = Add(b, premium + "/Label:UILabel");
			counter.Parent = counter.transform;
		}
		ChatCtrl chat = b.Find("Chat").GetComponent<ChatCtrl>();
		chat.input = b.Find("ChatInput");
		chat.Panels = new[] { b.Find("ChatPanels/Panel0") };
	}

	/// <summary>A window under "Windows" (flat layout): the WIN script on the child "win"+name, with its children.</summary>
	public static T Window<T>(params string[] children) where T : WIN
	{
		string name = typeof(T).Name;
		Transform w = Add(Root("Windows"), name + ":" + name);
		Add(w, children);
		w.gameObject.SetActive(false);
		return w.GetComponent<T>();
	}

	/// <summary>Links, as the inspector does, each script's empty public fields of a component type to the shallowest
	/// object below the script named after the field, for every script under root.</summary>
	public static void Link(Transform root)
	{
		foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>(true))
			foreach (System.Reflection.FieldInfo f in script.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)) {
				Transform t = typeof(Component).IsAssignableFrom(f.FieldType) && f.GetValue(script) == null
					? GUIGameController.FindDeepChild(script.transform, f.Name) : null;
				if (t != null)
					f.SetValue(script, f.FieldType == typeof(Transform) ? t : t.GetComponent(f.FieldType));
			}
	}

	/// <summary>The windows every session touches: login, and the ones the lobby reset closes.</summary>
	public static void SessionWindows()
	{
		Window<winLogin>("Nick:UIInput", "Pass:UIInput", "CheckboxRemember:UIToggle");
		Window<winWorldStat1>();
		Window<winWorldStat2>();
		Window<winWorldStatSides>();
		Window<winRespawn>();
		Window<winLogout>("CloseTime:UILabel");
	}
}
