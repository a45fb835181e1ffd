using UnityEngine;

public class Fps : MonoBehaviour
{
	public bool ShowFPS = false;
	
	float dTime = 0;
	int Frames = 0;
	
	string format = string.Empty;
	
	// Use this for initialization
	void Awake ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		bool keybordEnabled = GUIGameController.getInstance().KeybordEnabled;
		bool anyWindowOpen = GUIWindowsCtrl.getInstance().isAnyWindowOpened;
		
		// F toggles only while keyboard input is enabled and no window is open.
		if(Input.GetKeyUp(KeyCode.F) && keybordEnabled && !anyWindowOpen)
		{
			ShowFPS = !ShowFPS;
		}
		
		++Frames;
		dTime += Time.deltaTime;

	    // Counts frames over at least one second; e.g. 58 frames in 1.01 s shows "57.43".
	    if(dTime >= 1f)
	    {
	        format = string.Format("{0:F2}", Frames / dTime);
	        dTime = 0;
			Frames = 0;
	    }
	}
	

	
	void OnGUI()
	{
		if(ShowFPS)
		{
			GUILayout.Label("FPS: " + format, "box");
		}
	}
}
