/*
 * Sets Animator bool parameters by name, either at once or after a delay through a coroutine. Hit
 * waits a delay and then reads FXhit from the Spawner singleton.
 */
using UnityEngine;
using System.Collections;

public class CarAnimatorCtrl : MonoBehaviour {
	
	private Animator animator = null;
	
	public GUIGameController GUICG;
	
	void Awake(){
		animator = GetComponent<Animator>();
	}
	
	// Use this for initialization
	void Start () {
		GUICG = GUIGameController.getInstance();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Hit(float delay)
	{
		StartCoroutine(hasBeenHitted(delay));
	}
	
	public IEnumerator hasBeenHitted(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		Transform FXhit = Spawner.getInstance().FXhit;
		if(FXhit)
		{
		}
	}
	
	public void playAnimation(string anim)
	{
		// Only ever sets the parameter to true; nothing here sets it back to false.
		animator.SetBool(anim,true);
	}
	public void playAnimation(string anim, float delay)
	{
		StartCoroutine(playAnimationWithDelay(anim,  delay));
	}
	
	public IEnumerator playAnimationWithDelay(string anim, float delay)
	{
		// WaitForSeconds uses scaled time, so the delay stretches when timeScale is lowered.
		yield return new WaitForSeconds(delay);
		animator.SetBool(anim,true);
	}
}
