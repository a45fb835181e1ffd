/*
 * Syncs a slider with one sound group's volume. Enabling loads the stored volume, and later
 * changes write it back unless they come from that load.
 */
using UnityEngine;

public class uiSliderAudioVolume : MonoBehaviour
{
	UISlider m_Slider;
	public SoundsGroupID ID;
	bool InitInProgress;

	void Awake () {
		m_Slider = GetComponent<UISlider>();
	}

	// Use this for initialization
	void Start () {

	}
	
	void OnEnable () {
		InitInProgress = true;
		m_Slider.value = SoundsManager.Volume(ID);
		InitInProgress = false;
	}

	public void OnValueChange () {
		if(InitInProgress) return;
		SoundsManager.Volume(ID, m_Slider.value);
	}
}
