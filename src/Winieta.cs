/*
 * Keeps one object alive across scenes. On each main-GUI or quality event it is shown only when
 * the main GUI is hidden and the quality level is 3 or higher.
 */
using UnityEngine;

public class Winieta : MonoBehaviour
{
	int qualityLevel = 0;
	bool MainGuiShow = true;

	void Awake () {
		DontDestroyOnLoad(this);
		GUIGameController.onMainGUIShow += OnMainGUIShow;
		PlayerCamera.onUpdateQuality += OnUpdateQuality;
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnMainGUIShow (bool s)
	{
		qualityLevel = QualitySettings.GetQualityLevel();
		MainGuiShow = s;
		UpdateMe();
	}

	void OnUpdateQuality (int q)
	{
		qualityLevel = q;
		UpdateMe();
	}

	void UpdateMe ()
	{
		var show = !MainGuiShow && qualityLevel >= 3;
		gameObject.SetActive(show);
	}
}
