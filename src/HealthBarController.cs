/*
 * Scales and places a health bar and a hit bar found under this camera object, following a target
 * transform. Awake registers the static instance and finds the child transforms named healthBar,
 * hitBar and bar. setHealthBarLength and setHitBar take percentages and turn them into X scale, so
 * 50 gives 0.5. resetHitBar empties the hit bar and tweens it back to full over the given time,
 * clearing the flag that respawned sets again.
 */
using UnityEngine;
using Holoville.HOTween;

public class HealthBarController : MonoBehaviour
{
	private TweenParms parms;
	
	private Transform bars;
	
	private Transform healthBar;
	private Transform hitBar;
	
	public static HealthBarController instance;
	private bool screenDelay;
	
	private bool isHitBarReady = true;
	
	private Transform follow;

	public HealthBarController()
	{
	}
	
	public static HealthBarController getInstance()
	{
		return HealthBarController.instance;
	}
	void Awake()
	{
		HealthBarController.instance = this;
		Transform[] Components = GetComponentsInChildren<Transform>();
		foreach(Transform component in Components)
		{
		  	if(component.name == "healthBar")
			{
				healthBar = component;
			}
			
			if(component.name == "hitBar")
			{
				hitBar = component;
			}
			
			if(component.name == "bar")
			{
				bars = component;
			}
		}

		HOTween.EnableOverwriteManager(false);
	}
	 
	public void SetTarget(Transform target)
	{
		follow=target;
	}
	
	public void Init()
	{
		healthBar.localScale = new Vector3(1,healthBar.localScale.y,healthBar.localScale.z);
		hitBar.localScale = new Vector3(0,hitBar.localScale.y,hitBar.localScale.z);

		Debug.Log("HealthBar INIT");
	}
	
	public void respawned()
	{
		isHitBarReady = true;
	}
	
	public bool isHitBarRespawned()
	{
		return isHitBarReady;
	}
	
	public void setHealthBarLength(float zdrowie)
	{
		healthBar.localScale = new Vector3(zdrowie/100,healthBar.localScale.y,healthBar.localScale.z);
	}
	public void setHitBar(float Agresja)
	{
		hitBar.localScale = new Vector3(Agresja/100,hitBar.localScale.y,hitBar.localScale.z);
	}
	public void resetHitBar(float time)
	{
		isHitBarReady = false;
		// Killing any running tween on hitBar first keeps two resets from both driving localScale.
		HOTween.Kill(hitBar);
		hitBar.localScale = new Vector3(0,hitBar.localScale.y,hitBar.localScale.z);
		parms = new TweenParms().Prop("localScale", new Vector3(1,hitBar.localScale.y,hitBar.localScale.z));
		HOTween.To(hitBar,time,parms);
	}
	
	public void ScreenPointDellay()
	{
		screenDelay = true;
	}
	
	void LateUpdate()
	{
		
		if(follow!=null && !follow.GetComponent<SimpleAnimation>().IsDead())
		{
			// Projects a point half a unit below the target into screen space. Above 50 pixels,
			// the bars sit 20 pixels below it (screen y 200 gives 180); otherwise they are pinned
			// at y 30. A depth of 0.4 is used to convert back to world space.
			Vector3 pointy = GetComponent<Camera>().WorldToScreenPoint(new Vector3(follow.position.x, follow.position.y-0.5f, follow.position.z));
			if(pointy.y > 50){
				bars.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(pointy.x, pointy.y-20,0.4f));
			} else {
				bars.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(pointy.x, 30,0.4f));
			}
		} else {
			// With no target, or a dead one, the bars are parked at (-1,-1,-1).
			bars.position = new Vector3(-1,-1,-1);
		}
		
	}
}
