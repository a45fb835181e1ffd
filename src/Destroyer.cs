/*
 * Destroys the whole hierarchy this object belongs to, starting from its root, two seconds after
 * it wakes.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {

	private float destroyTime;

	void Awake()
	{
		Invoke("Destroy",2f);
	}

	public void Destroy()
	{
		UnityEngine.Object.Destroy(transform.root.gameObject);
	}

	
}
