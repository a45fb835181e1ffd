/*
 * Click handler that sends a world-exit message to the server and turns on the black screen.
 */
using UnityEngine;
using Holoville.HOTween;

public class ButtonExit : MonoBehaviour
{
	public ButtonExit ()
	{
	}
	
	public void OnClick2()
	{
		
		UltraConnection.getInstance().SendWorldExit();
		GUIGameController.getInstance().BlackScreen(true);
	}

}
