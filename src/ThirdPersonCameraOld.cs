/*
 * Follows a target given through SetTarget from a point above and behind it, tweened with HOTween
 * in LateUpdate. The bracket keys raise or lower the camera, and K and L step the quality level
 * down or up. It also averages the frame rate over half-second intervals and shows it in a GUI
 * label together with the target's rounded x and z.
 */
using UnityEngine;
using Holoville.HOTween;

public class ThirdPersonCameraOld : MonoBehaviour
{
	private float updateInterval = 0.5f;
	 
	private float accum   = 0f; // FPS accumulated over the interval
	private int   frames  = 0; // Frames drawn over the interval
	/// <summary>
	/// Starts at 0, so the very first frame ends an interval and shows a one-frame value.
	/// </summary>
	private float timeleft; // Left time for current interval

	private string format = string.Empty;
	
	private float distanceAway=2.65f;
	private float distanceUp=2.55f;
	
	private float xAxis = 16f;
	
	private Vector3 targetPosition;
	
	private Transform follow;
	public bool camUp = false;
	
	void Start()
	{
	 	// Lets a new tween on the same property override the one already running, since LateUpdate
	 	// starts new ones every frame.
	 	HOTween.EnableOverwriteManager(true);
		
		ScreenCapture.CaptureScreenshot("siema.png");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Raising stops at 20 and adds 0.05 per frame. The band it lands in decides the rest:
		// above 10 pulls distanceAway in, 5 to 10 also raises xAxis by 0.5, and 2 to 5 pushes
		// distanceAway out. Exactly 10 or 5 falls in no band.
		if (Input.GetKey(KeyCode.LeftBracket) && (distanceUp < 20))
		{
			distanceUp += 0.05F;

			if (distanceUp<20 && distanceUp > 10)
			{
				distanceAway -= 0.05F;
			}
			else if (distanceUp<10 && distanceUp > 5)
			{
				distanceAway -= 0.05F;
				xAxis+=0.5f;
			}
			else if (distanceUp<5 && distanceUp > 2)
			{
				distanceAway += 0.05F;
				xAxis+=0.5f;
			}
		}

		if (Input.GetKey(KeyCode.RightBracket))
		{

			// Lowering only works while this camera is above y = 2, and it reverses the raise
			// bands.
			if (transform.position.y>2) 
			{
				distanceUp -= 0.05F;
				
				if (distanceUp<20 && distanceUp > 10)
				{
					distanceAway += 0.05F;
				}
				else if (distanceUp<10 && distanceUp > 5)
				 {
				 	distanceAway += 0.05F;
				 	xAxis-=0.5f;
				 }
				 else if (distanceUp<5 && distanceUp > 2)
				{
					distanceAway -= 0.05F;
					xAxis-=0.5f;
				}
			}
		}
		
		camUp = distanceUp > 10;
		
		calculateFrameRate();


		// GetKeyDown fires once per press, so quality steps one level per keystroke.
		if(Input.GetKeyDown(KeyCode.K))
		{
			QualitySettings.DecreaseLevel(true);
		}
		
		if(Input.GetKeyDown(KeyCode.L))
		{
			QualitySettings.IncreaseLevel(true);
		}
	}
	
	public void SetTarget(Transform target){
		follow = target;
	}
	
	void LateUpdate()
	{
		if (follow != null)
		{
			// For example, a target at the origin facing +z with the default distances gives (0,
			// 2.55, -2.65).
			targetPosition = follow.position + Vector3.up * distanceUp - follow.forward * distanceAway;
			HOTween.To (transform, Time.deltaTime,"position", targetPosition);
			
			
			// Pitch comes from xAxis and yaw from the target, with no roll.
			HOTween.To(transform, Time.deltaTime,"rotation", Quaternion.Euler(xAxis, follow.rotation.eulerAngles.y,0 ));
		}
	}
	
	
	private void calculateFrameRate()
	{ 

	    timeleft -= Time.deltaTime;
	    // Adds up each frame's rate scaled by timeScale, so the label shows the mean of per-frame
	    // rates; for example, 25 frames of 0.02 s at timeScale 1 average 50.
	    accum += Time.timeScale/Time.deltaTime;
	    ++frames;
	 
	    // Interval ended - update GUI text and start new interval
	    if(timeleft <= 0.0)
	    {
	        // display two fractional digits (f2 format)
	        float fps = accum/frames;
	        format = string.Format("{0:F2} FPS",fps);
	        timeleft = updateInterval;
	        accum = 0.0f;
	        frames = 0;
	    }
		

	}
	
	void OnGUI()
	{
		
		if (follow != null)
		{
			float roundedX = Mathf.Round(follow.position.x);
			float roundedZ = Mathf.Round(follow.position.z);
			
			string pozycjaPostaci = string.Empty;
			
			pozycjaPostaci = " ,x: " + roundedX.ToString() +", z: " + roundedZ.ToString();

			GUILayout.Label("fps: " + format + pozycjaPostaci, "box");

		}
	}
	
//	clampAngle
	static float ClampAngle(float angle, float min, float max) {
		// Adds or subtracts one turn only when the angle is outside ±360, then clamps; for
		// example, 370 with a range of -90 to 90 gives 10.
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp(angle, min, max);
	}
	
	
}
