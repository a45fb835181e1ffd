/*
 * Checks the settings window, the controls window and the volume sliders on hand-built scenes.
 * Windows, popups and toggles are created in code, and their callbacks are wired with
 * EventDelegate as the inspector would. Changing values then must update PlayerPrefs, Unity's
 * quality and screen settings, and which sounds play. The volume test builds AudioMixers with
 * named groups and checks the decibel value a slider writes, both at start-up and for a second
 * manager.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The settings window, the controls window, the volume sliders.</summary>
public class SettingsTests : GameTest
{
	[Fact]
	public void TheSettingsWindowStoresAndAppliesQualityResolutionAndEffectSounds()
	{
		EnterLobby();
		GameObject cam = new GameObject("PlayerCamera");
		cam.AddComponent<ARPGFollowCameraController>();
		cam.AddComponent<ARPGCameraController>();
		// The player camera's Camera component is assigned to myCamera by hand, since nothing else
		// in this test links them.
		cam.AddComponent<PlayerCamera>().myCamera = cam.AddComponent<Camera>();
		// Nested, as the pick list's answer needs; the popup and toggles call back as the inspector wires them.
		Transform w = Scene.Add(Scene.Root("Windows"), "winConfig/winConfig:winConfig");
		Scene.Add(w, "PopupGrafika:UIPopupList", "CheckboxSoundEnv:UIToggle", "CheckboxSoundSfx:UIToggle", "LabelResolution:UILabel");
		// Starts closed, so the check below shows that OnClickWinConfig opens it.
		w.parent.gameObject.SetActive(false);
		winConfig config = w.GetComponent<winConfig>();
		UIPopupList quality = w.Find("PopupGrafika").GetComponent<UIPopupList>();
		UIToggle sfx = w.Find("CheckboxSoundSfx").GetComponent<UIToggle>(), env = w.Find("CheckboxSoundEnv").GetComponent<UIToggle>();
		EventDelegate.Add(quality.onChange, config.GrafikaChange);
		EventDelegate.Add(sfx.onChange, config.SoundSfxChange);
		EventDelegate.Add(env.onChange, config.SoundEnvChange);
		AudioSource ambient = Scene.Add(Scene.Root("World"), "Ambient:AudioSource,EnvSounds").GetComponent<AudioSource>();
		winPopUpSelect pick = Scene.Window<winPopUpSelect>("Scroll:UIScrollView", "Grid:UIGrid", "Row/name:UILabel", "Row/id:UILabel", "Filtr:UIInput");
		pick.Scroll = pick.transform.Find("Scroll").GetComponent<UIScrollView>();
		pick.Grid = pick.transform.Find("Grid").GetComponent<UIGrid>();
		pick.PrefabRow = pick.transform.Find("Row");
		pick.Filtr = pick.transform.Find("Filtr").GetComponent<UIInput>();
		// One frame lets the components just added start before the window is opened.
		StandInPlayer.Frame();

		GUIWindowsCtrl.getInstance().OnClickWinConfig();
		Assert.True(w.parent.gameObject.activeSelf);
		// With nothing stored, the window shows Fantastic quality and both sound toggles on.
		Assert.Equal("QualitySettingsFantastic", quality.value);
		Assert.True(sfx.value && env.value);

		quality.value = "QualitySettingsSimple";
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		// The Unity quality level and the stored value differ here: level 2 is stored as 3.
		Assert.Equal(3, PlayerPrefs.GetInt("QualityLevel"));

		config.ShowPopUpResolution();
		Assert.Equal(5, pick.Grid.transform.childCount);
		// BT_CLICK takes the picked row from UICamera.hoveredObject, so the row is set as hovered
		// first.
		UICamera.hoveredObject = pick.Grid.transform.Find("1024 x 768 @ 60Hz").gameObject;
		pick.BT_CLICK();
		Assert.False(pick.gameObject.activeSelf);
		Assert.Equal("1024 x 768 @ 60Hz", w.Find("LabelResolution").GetComponent<UILabel>().text);
		Assert.Equal(1024, Screen.width);
		// This row is stored as 2, and the screen is resized to its width.
		Assert.Equal(2, PlayerPrefs.GetInt("Resolution"));

		// Effects off: stored, and a sound asked for is not played; on again, it is.
		sfx.value = false;
		Assert.Equal(2, PlayerPrefs.GetInt("SfxSounds"));
		SoundsManager sounds = SoundsManager.getInstance();
		sounds.Play("hit", Vector3.zero, 0f);
		Run(() => false, 5);
		// A played effect would add a child under the manager, so none after a few frames shows it
		// was skipped.
		Assert.Equal(0, sounds.transform.childCount);
		sfx.value = true;
		sounds.Play("hit", Vector3.zero, 0f);
		Assert.True(Run(() => sounds.transform.childCount == 1));

		// Ambient off: the playing clip stops and none plays again; a clip still downloading gives way to the next one and to ambient off.
		const string remote = "https://www.gamehost.example/av/u/101.jpg";
		// The remote clip is still downloading when the local "ambient" starts.
		EnvSounds.getInstance().Play(remote);
		EnvSounds.getInstance().Play("ambient");
		Assert.True(ambient.isPlaying);
		// The late download must not replace the playing clip.
		Assert.False(Run(() => ambient.clip.name != "ambient", 300));
		EnvSounds.getInstance().Play(remote);
		// Turning ambient off stops playback at once, and the download started just before must
		// not start it later.
		env.value = false;
		Assert.False(ambient.isPlaying);
		Assert.False(Run(() => ambient.isPlaying, 300));
		EnvSounds.getInstance().Play("ambient");
		// While ambient is off, a new Play does nothing.
		Assert.False(ambient.isPlaying);
	}

	[Fact]
	public void TheControlsWindowOpensOnTheFirstWorldEntryOnly()
	{
		winSterowanie controls = Scene.Window<winSterowanie>();
		// The window's parent survives scene loads, so the same window can be checked in two
		// worlds.
		controls.transform.parent.gameObject.AddComponent<DontDestroyOnLoad>();
		controls.transform.parent.gameObject.AddComponent<GUIWindowsCtrl>();

		AsyncOperation load = SceneManager.LoadSceneAsync("arena");
		Assert.True(Run(() => load.isDone));
		// Loading the first world scene opens the controls window.
		Assert.True(controls.gameObject.activeSelf);
		controls.CloseNow();
		load = SceneManager.LoadSceneAsync("docks");
		Assert.True(Run(() => load.isDone));
		// After it is closed once, a later world load leaves it closed.
		Assert.False(controls.gameObject.activeSelf);
	}

	[Fact]
	public void TheSavedVolumeIsAppliedAtStartAndTheSliderMovesItsGroupsVolume()
	{
		// The saved volume exists before the manager and slider start, so both must read it.
		PlayerPrefs.SetFloat("Volume_SFX", 0.5f);
		SoundsManager sounds = new GameObject("SoundsManager").AddComponent<SoundsManager>();
		sounds.m_AudioMixer = new AudioMixer();
		foreach (string group in new[] { "Master", "UI", "SFX", "Enviro" })
			sounds.m_AudioMixer.AddGroup(new AudioMixerGroup { name = group });
		GameObject go = new GameObject("SfxVolume");
		// The slider stays inactive until its callback is wired and a frame has run, so activating
		// it is what applies the saved value.
		go.SetActive(false);
		UISlider slider = go.AddComponent<UISlider>();
		uiSliderAudioVolume volume = go.AddComponent<uiSliderAudioVolume>();
		volume.ID = SoundsGroupID.SFX;
		EventDelegate.Add(slider.onChange, volume.OnValueChange);
		StandInPlayer.Frame();

		go.SetActive(true);
		Assert.Equal(0.5f, slider.value, 4);
		// A group with no saved value stays at 1.
		Assert.Equal(1f, SoundsManager.Volume(SoundsGroupID.UI));
		slider.value = 0.25f;
		float db;
		Assert.True(sounds.m_AudioMixer.GetFloat("Volume_SFX", out db));
		// -12.04 dB matches 20·log10(0.25), so the slider's linear value is written to the mixer
		// in decibels.
		Assert.Equal(-12.04f, db, 2);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("Volume_SFX"));

		// A second manager, as the start scene loaded again makes, sets its groups up with the saved volume.
		SoundsManager again = new GameObject("SoundsManager").AddComponent<SoundsManager>();
		again.m_AudioMixer = new AudioMixer();
		again.m_AudioMixer.AddGroup(new AudioMixerGroup { name = "SFX" });
		StandInPlayer.Frame();
		Assert.True(again.m_AudioMixer.GetFloat("Volume_SFX", out db));
		Assert.Equal(-12.04f, db, 2);
	}
}
