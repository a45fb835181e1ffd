/*
 * Deactivates its GameObject Time seconds after each enable, restarting the countdown every time.
 */
using UnityEngine;

public class DisableAfterTime : MonoBehaviour {
	public float Time = 30;

	void Start () {
	}

	void Update () {
	}

	public void OnEnable(){
		CancelInvoke("Disable");
		Invoke("Disable",Time);
	}

	void Disable(){
		gameObject.SetActive(false);
	}
}
