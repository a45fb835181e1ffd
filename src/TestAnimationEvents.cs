/*
 * On start, sets the attached capsule collider's axis to Z and centres it at the local origin;
 * GetUp2 only logs a message.
 */
using UnityEngine;

public class TestAnimationEvents : MonoBehaviour {

	// Use this for initialization
	void Start () {
		CapsuleCollider box=transform.GetComponent<CapsuleCollider>();
		transform.GetComponent<CapsuleCollider>().direction=2;
		transform.GetComponent<CapsuleCollider>().center =new Vector3( 0.0f,0.0f,0.0f);
	}
	
	public void GetUp2 () {
	
		Debug.Log("GetUp :)");
	}

	void Update () {
	
		
	}
}
