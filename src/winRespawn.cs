/*
 * Shows a respawn window that closes itself after a delay taken from the data. When respawning
 * costs more than zero, it also offers a paid respawn button, bound as well to the space key. Open
 * caches the game controller and the button on first use, and the click and key paths send the
 * same Respawn, OK request.
 */
using UnityEngine;
using System.Collections;



public class winRespawn : WIN {
	
	protected GUIGameController GUIGC;
	
	protected Transform RespawnButton;
	
	// constructor
	public winRespawn(){
		
	}
	
	// OVERRIDE 
	public override void Open(ArrayList D) {
		
		if( GUIGC == null){
			GUIGC = GUIGameController.getInstance();
		}
		
		if( RespawnButton == null){
			RespawnButton = winGO.transform.Find("RespawnButton");
		}
		
		int Czas = (int)D[2];
		int GoldCost = (int)D[3];
		
		RespawnButton.SetActive(true);
		// A cost of zero or less hides the button, which also turns off the space shortcut checked
		// in Update.
		if( GoldCost > 0 ){
			UILabel Label = winGO.transform.Find("RespawnButton").Find("Label").GetComponent<UILabel>();
			Label.text = "{lng_Respawn} "+GoldCost.ToString()+" {Tokeny}";
		} else { 
			RespawnButton.SetActive(false);
		}
		
		// The delay from D[2] is divided by 1000 before Close, so 5000 becomes 5.0.
		float t = Czas/1000f;
		
		
		Close(t); 
	}
	
	void Update(){
		// The key works only while keyboard input is enabled and the button is shown.
		if( GUIGC.KeybordEnabled == true && RespawnButton != null && RespawnButton.isActive() == true ){
			if( Input.GetKeyUp(KeyCode.Space) == true ){
				SendRespawn();
			}
		}
	}
	public void OnClickRespawnButton(){
		SendRespawn();
	}
	private void SendRespawn(){
		ArrayList L;
		
		L = new ArrayList();
		L.Add("Respawn");
		L.Add("OK");
		 
		Send(L,false);
	}
	
}
