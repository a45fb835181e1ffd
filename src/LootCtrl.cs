/*
 * Activates ActiveObjects and lifts the parent, or this object when it has no parent, to Height
 * over Time seconds with HOTween. When the tween ends it spawns clones of onDestroyObjects that
 * are destroyed after 2 seconds, and passes the parent's numeric name to the Spawner.
 */
using UnityEngine;
using Holoville.HOTween;

public class LootCtrl : MonoBehaviour {
	public Transform[] ActiveObjects;
	public Transform[] onDestroyObjects;

	public bool onDrag = false;
	public float Height = 20;
	public float Time = 2;
	
	void Start () {
	}

	void Update () {
		// Setting onDrag runs the lift once, and clearing the flag stops it from repeating.
		if (onDrag) {
			OnDrag();
			onDrag=false;
		}
	}

	public void OnDrag(){
		foreach (Transform tr in ActiveObjects) {
			tr.gameObject.SetActive(true);
		}

		Transform parent = transform.parent;
		if (parent == null) parent = transform;


		TweenParms parms = new TweenParms();
		parms.OnComplete(killme);
		parms.Prop("position",new Vector3(parent.position.x,Height,parent.position.z));
		
		HOTween.To(parent, Time, parms);
	}

	public void killme(){
		Transform parent = transform.parent;
		if (parent == null) parent = transform;

		foreach (Transform tr in onDestroyObjects) {
			Transform clone = Instantiate(tr,parent.position,parent.rotation);
			clone.gameObject.SetActive(true);
			DestroyObject(clone.gameObject,2);
		}

		Spawner sp = Spawner.getInstance();
		if(sp == null){
			DestroyImmediate(this.transform.gameObject);
			return;
		}

		// The parent's name must parse as a short, or Parse throws.
		sp.TimeToDie(short.Parse(parent.name));
	}
}
