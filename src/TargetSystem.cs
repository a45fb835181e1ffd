/*
 * Animates a target marker made of two child transforms named "big" and "small", using endless
 * HOTween tweens started once. Awake publishes the instance for getInstance. Start finds both
 * children, resets their scale, rotation and color, and then calls AnimateCyrcles. If either child
 * is missing, Start throws on the null transform before any tween begins.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class TargetSystem : MonoBehaviour
{
	static TargetSystem instance;
	[HideInInspector]
	Transform bigCyrcle,smallCircle;

	float bigTime = 2.0f;
	float smallTime = 1.5f;

	void Awake()
	{
		instance = this;
	}
	
	public static TargetSystem getInstance()
	{
		return instance;
	}

	void Start()
	{
		Transform[] childs = GetComponentsInChildren<Transform>();
        foreach (Transform child in childs)
		{ 
			if(child.name == "big") 
				bigCyrcle = child;

			if(child.name == "small") 
				smallCircle = child;
		}
		
		bigCyrcle.localScale = new Vector3(1.0f,1.0f,1.0f);
		bigCyrcle.rotation = Quaternion.Euler(0,0,0);
		bigCyrcle.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		smallCircle.localScale = new Vector3(0.0f,0.0f,0.0f);
		smallCircle.rotation = Quaternion.Euler(0,0,0);
		smallCircle.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.60f);
		
		AnimateCyrcles();
	}
	
	void Update()
	{
	}
	
	void AnimateCyrcles()
	{		
		// The big circle grows to 1.5 on X and Z while Y stays at 1. Each leg lasts bigTime/2 = 1
		// second and YoyoInverse sends it back, forever.
		TweenParms pm = new TweenParms();
		pm.Prop("localScale", new Vector3(1.5f,1f,1.5f));
		pm.Ease(EaseType.EaseOutQuart);
		pm.Loops(-1, LoopType.YoyoInverse);
		HOTween.To(bigCyrcle, bigTime/2, pm);
		
		pm = new TweenParms();
		// Incremental loops add another 360 degrees on each cycle instead of snapping back, so
		// bigTime 2 gives one steady turn every 2 seconds.
		pm.Prop("eulerAngles", new Vector3(0,360,0));
		pm.Ease(EaseType.Linear);
		pm.Loops(-1, LoopType.Incremental);
		HOTween.To(bigCyrcle, bigTime, pm);
		
		pm = new TweenParms();
		pm.Prop("localScale", new Vector3(2.3f,2.3f,2.3f));
		pm.Ease(EaseType.EaseInOutQuart);
		pm.Loops(-1, LoopType.YoyoInverse);
		HOTween.To(smallCircle, smallTime, pm);
		
		pm = new TweenParms();
		// The small circle spins the opposite way, one turn per smallTime (1.5 s). It grows from
		// the 0 scale set in Start to 2.3 and back, and the ease slows it at both ends.
		pm.Prop("eulerAngles", new Vector3(0,-360,0));
		pm.Ease(EaseType.EaseInOutQuart);
		pm.Loops(-1, LoopType.Incremental);
		HOTween.To(smallCircle, smallTime, pm);
        
		// Keeps the small circle's current RGB and targets alpha 0. It fades from the 0.60 set in
		// Start over smallTime*2 = 3 seconds, and Restart jumps back to 0.60 on each loop.
		PlugSetColor c = new PlugSetColor(new Color(smallCircle.GetComponent<Renderer>().material.color.r, smallCircle.GetComponent<Renderer>().material.color.g, smallCircle.GetComponent<Renderer>().material.color.b, 0f));
		c.Property(PlugSetColor.ColorName._Color);
		
        pm = new TweenParms();
		pm.Prop("color", c);
		pm.Ease(EaseType.EaseOutQuart);
		pm.Loops(-1, LoopType.Restart);
		
		HOTween.To(smallCircle.GetComponent<Renderer>().material, smallTime*2, pm);
	}
}
