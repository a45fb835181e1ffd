/*
 * Destroys its GameObject once StayTime seconds pass without another call to Stay.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {
	float tTime = 0;
	public float StayTime = 10;
	
	void Start () {
		Stay ();
	}

	void Update () {
		if (tTime < Time.time) {
			Destroy (gameObject);
		}
	}

	public void Stay(){
		tTime = Time.time + StayTime;
	}
}
