using UnityEngine;

public class TestDisableButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void DisableButton(){
	Debug.Log ("dziala");
	UIImageButton Button=transform.GetComponent<UIImageButton>();
	
	
	// Disabling through isEnabled also switches the button to its disabled image.
	Button.isEnabled=false;
	
	}
}
