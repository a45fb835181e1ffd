/*
 * Keeps one static instance that switches between two camera controller components and stores
 * their angles and distances, the camera type, quality and resolution in PlayerPrefs. Start must
 * run before SetTarget or Shake, because both read the static instance. Each Update first applies
 * any pending camera switch. Then, every 0.1 s, it hides the meshes of TagToHide objects near the
 * target or on rays to the camera, restores those no longer found, and calls FC.SetDeny when a
 * Buildings or DestroyObjects collider lies between the target and the camera.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayerCamera : MonoBehaviour {
	
	private Transform target;
	
	/// <summary>
	/// Assigned in Start, so it is null until a PlayerCamera has started, and the last one to start
	/// wins.
	/// </summary>
	private static PlayerCamera instance = null;
	
	public ARPGCameraController C;
	
	public ARPGFollowCameraController FC;


	public int CamType = 2;
	
	public Camera myCamera;
	
	private float NextTestTime = 0;
	
	private bool inZoomMode = false;
	
	
	public Transform[] ShowObjectOnLoadLevel;
	
	public string[] AlowedCameraName;
	
	public static Action<int> onUpdateQuality;
	
	/// <summary>
	/// Keyed by Transform.GetHashCode; holds the objects whose meshes this component turned off, so
	/// they can be turned back on once they stop being found.
	/// </summary>
	private Dictionary<int, Transform> HiddenObjects;
	
	/// <summary>
	/// Count taken at the start of each test, before that pass adds or removes entries.
	/// </summary>
	public int HiddenObjectC=0;
	
	public string TagToHide = "Dach";
	
	private CameraShake _camShake;
	
	/// <summary>
	/// Set by SwitchCamera and used up at the start of the next Update.
	/// </summary>
	private bool switchCamera = false;
		
	public static PlayerCamera getInstance()
	{
	    return instance;
	}
	
	void Start ()
	{
		HiddenObjects = new  Dictionary<int, Transform>();
		instance = this;
		
		FC = this.GetComponent<ARPGFollowCameraController>();
		C = this.GetComponent<ARPGCameraController>();
		
		C.enabled = false;
		FC.enabled = false;
		
		
		// GetFloat returns 0 for a missing key, so only positive stored values override the
		// inspector values.
		float xA = PlayerPrefs.GetFloat("camXAngleC");
		if(xA>0)
		{
			C.camXAngle = xA;
		}
		
		
		xA = PlayerPrefs.GetFloat("camXAngleFC");
		if(xA>0)
		{
			FC.camXAngle = xA;
		}
		
		
		float _distance = PlayerPrefs.GetFloat("startingDistanceC");
		if(_distance>0)
		{
			C.startingDistance = _distance;
		}
		
		_distance = PlayerPrefs.GetFloat("startingDistanceFC");
		if(_distance>0)
		{
			FC.startingDistance = _distance;
		}
		
		
		// A stored 0 (also a missing key) or 2 enables FC, and 1 enables C; any other value leaves
		// both disabled and CamType at its field value.
		int camType = PlayerPrefs.GetInt("CamType");
		if(camType==0 || camType==2)
		{
			FC.enabled = true;
			CamType = 2;
		}
		else if(camType==1)
		{
			C.enabled = true;
			CamType = 1;
		}
		
		// Writes the merged values back, so all five keys exist after the first run.
		SaveCameraPrefs();
		
		
		if(myCamera==null)
		{
			Debug.LogError("Brak MainCamera  w PlayerCamera");
		}
		
		this._camShake = myCamera.GetComponent<CameraShake>();
		
		
		
		// The level is stored plus one so that 0 means unset; for example, a stored 3 restores
		// level 2.
		int quality_level = PlayerPrefs.GetInt("QualityLevel");
		
		if(quality_level>0){
			SetQualityLevel(quality_level-1);
		}else{
			SetQualityLevel(QualitySettings.GetQualityLevel());
		}
		
		
		
		Screen.SetResolution (1240, 720, false);
	}
	public void SetQualityLevel(int q)
	{
		QualitySettings.SetQualityLevel( q );
		
		PlayerPrefs.SetInt("QualityLevel", q+1);
		
		// The far clip plane depends on the level just set, so it is refreshed here before
		// listeners are told.
		UpdateFar();
		
		if(onUpdateQuality!=null) onUpdateQuality(q);
	}
	public void SetResolutions(int r)
	{
		SetResolutions(r,Screen.fullScreen);
	}
	public void SetResolutions(int r, bool fullScreen)
	{
		
		// An out-of-range index falls back to the last resolution; for example, r = -1 with 5
		// resolutions picks index 4. It is saved plus one, like QualityLevel.
		if(r<0 || r>=Screen.resolutions.Length) r = Screen.resolutions.Length-1; 
		Resolution resolution = Screen.resolutions[r];
		Screen.SetResolution( resolution.width, resolution.height, fullScreen, resolution.refreshRate);
		PlayerPrefs.SetInt("Resolution", r+1);
	}
	
	public string GetResolution()
	{
		Resolution resolution = Screen.currentResolution;
		int r = PlayerPrefs.GetInt("Resolution");
		// Turns the stored value back into an index; a missing key gives -1, which fails the check
		// and keeps the current resolution.
		r--;
		if(r>=0 && Screen.resolutions.Length>r)
		{
			resolution = Screen.resolutions[r];
		}
		return resolution.ToString();
	}
	
	public void SwitchCamera()
	{
		switchCamera=true;
	}
	void Update ()
	{
		if(switchCamera)
		{
			switchCamera=false;
			if(FC.enabled)
			{
				FC.enabled=false;
				C.enabled = true;
				CamType = 1;
				SaveCameraPrefs();
			}
			else
			{
			
				FC.enabled=true;
				C.enabled = false;
				CamType = 2;
				SaveCameraPrefs();
			}
		}
		
		// target is only set through SetTarget, so until then Update does nothing but the switch.
		if(target == null) return;
		if(Time.time<NextTestTime) return;
		
		// Limits the hiding tests to at most ten per second.
		NextTestTime = Time.time+0.1f;
		
		// Gathers every object found in this pass; anything in HiddenObjects that is missing from
		// it gets restored below.
		Dictionary<int,bool> currentHidden = new Dictionary<int, bool>();
		
		HiddenObjectC = HiddenObjects.Count;
		
		
		
		Collider[] colls = Physics.OverlapSphere (target.position, 10f);
		
		foreach(Collider c in colls)
		{
			
			Transform t = c.transform;
			
			if(t.transform.tag==TagToHide)
			{
				int hashID = t.GetHashCode();
				
				currentHidden[hashID]=true;
				
				if(!HiddenObjects.ContainsKey(hashID))
				{
					ShowHideMesh(t,false);
					
					HiddenObjects.Add(hashID, t);
				}
				
			}
		}
		
		
		// Two rays, from 0.5 and 2.5 units above the target, toward the camera; a TagToHide hit on
		// either is hidden.
		Transform transformHit = TestTargetHit(0.5f);  
		Transform transformHit2 = TestTargetHit(2.5f);  
		if(transformHit!=null)
		{
			MeshRenderer[] mr = transformHit.GetComponentsInChildren<MeshRenderer>();
			foreach(MeshRenderer r in mr)
			{
				r.enabled = false;
			}
			
			int hashID = transformHit.GetHashCode();
			currentHidden[hashID]=true;
			if(!HiddenObjects.ContainsKey(hashID))
			{
				HiddenObjects.Add(hashID, transformHit);
			}
		}
		
		if(transformHit2!=null)
		{
			MeshRenderer[] mr = transformHit2.GetComponentsInChildren<MeshRenderer>();
			foreach(MeshRenderer r in mr)
			{
				r.enabled = false;
			}
			
			int hashID = transformHit2.GetHashCode();
			currentHidden[hashID]=true;
			if(!HiddenObjects.ContainsKey(hashID))
			{
				HiddenObjects.Add(hashID, transformHit2);
			}
		}
		
		
		// Keys are collected and removed after the loop, because a Dictionary can't change while
		// it is being enumerated.
		Dictionary<int,bool> toDelete = new Dictionary<int,bool>();
		foreach(KeyValuePair<int,Transform> keyVal in HiddenObjects)
		{
			int hashCode = keyVal.Key;
			Transform t = keyVal.Value;
			
			if(currentHidden.ContainsKey(hashCode))
			{
				continue;
			}
			
			// A destroyed object compares equal to null in Unity; its entry is still dropped.
			if(t!=null)
			{
				ShowHideMesh(t,true);
			}
			
			toDelete.Add(hashCode, true);
		}
		
		foreach(KeyValuePair<int,bool> val in toDelete)
		{
			HiddenObjects.Remove(val.Key);
		}
		
		// A third ray, from 2 units above the target, checks for building-type colliders between
		// the target and the camera.
		Vector3 thirdPersonPosition = target.position;
		thirdPersonPosition.y += 2;
		
		Vector3 toCamera = myCamera.transform.position - thirdPersonPosition;
		
		float cameraDistance = Vector3.Distance(myCamera.transform.position, thirdPersonPosition);
		
		Ray ray =  new Ray ( thirdPersonPosition, toCamera);
			
		Debug.DrawRay(thirdPersonPosition,toCamera, Color.green);
		
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit,cameraDistance))
		{
			if(hit.transform.tag=="Buildings" || hit.transform.tag=="DestroyObjects")
			{
				FC.SetDeny(1f);
			}
			
		}
	}
	
	void ShowHideMesh(Transform t, bool show)
	{
		MeshRenderer[] mr = t.GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer r in mr)
		{
			r.enabled = show;
		}
	}
	
	
	/// <summary>
	/// Casts from dh above the target toward the camera, limited to the camera's distance. It
	/// returns the first hit only when that hit is tagged TagToHide, so a nearer untagged collider
	/// makes it return null. Needs a non-null target.
	/// </summary>
	public Transform TestTargetHit(float dh)
	{
		Vector3 thirdPersonPosition = target.position;
		thirdPersonPosition.y += dh;
		
		Vector3 toCamera = myCamera.transform.position - thirdPersonPosition;
		
		Debug.DrawRay(thirdPersonPosition, toCamera, Color.red);
		
		float cameraDistance = Vector3.Distance(myCamera.transform.position, thirdPersonPosition);
		Ray ray =  new Ray ( thirdPersonPosition, toCamera);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, cameraDistance))
		{
			if(hit.transform.tag==TagToHide)
			{
				return hit.transform;
			}
		}
		
		return null;
	}
	
	public void SaveCameraPrefs()
	{
		PlayerPrefs.SetInt("CamType", CamType);
		
		PlayerPrefs.SetFloat("camXAngleC",C.camXAngle);
		PlayerPrefs.SetFloat("startingDistanceC",C.startingDistance);
		
		PlayerPrefs.SetFloat("camXAngleFC",FC.camXAngle);
		PlayerPrefs.SetFloat("startingDistanceFC",FC.startingDistance);
	}
	
	public void UpdateFar()
	{
		// 45 applies to any quality level outside 0 to 5.
		float far = 45;
		int q = QualitySettings.GetQualityLevel();
		switch(q)
		{
			case 0: far=60; break;
			case 1: far=80; break;
			case 2: far=120; break;
			case 3: far=160; break;
			case 4: far=1000; break;
			case 5: far=1000; break;
		}
		myCamera.farClipPlane = far;
	}
		
	/// <summary>
	/// Needs a started instance; passes the target to both controllers, then removes cameras that
	/// are not on the allowed list.
	/// </summary>
	public static void SetTarget(Transform t)
	{
		instance.target = t;
		
		if(instance.FC!=null)
			instance.FC.target = t;
		if(instance.C!=null)
			instance.C.target = t;
		instance.CleanOtherCameras();
	}
	
	void OnLevelWasLoaded(int level)
	{
		
		// Only a level index of -1 activates ShowObjectOnLoadLevel; other loads leave those
		// objects as they are.
		if(level==-1)
		{
			foreach(Transform t in ShowObjectOnLoadLevel)
			{
				t.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Destroys cameras in the scene whose names are not on the allowed list, except this camera
	/// </summary>
	protected void CleanOtherCameras()
	{
		ArrayList lockList = new ArrayList();
		
		foreach(string s in this.AlowedCameraName)
		{
			lockList.Add(s);
		}
		
		Camera[] cams = GameObject.FindObjectsOfType<Camera>();
		
		foreach(Camera c in cams)
		{
			string _name = c.name;
			
			// Names must match exactly; myCamera is kept even when its name is not on the list.
			if(lockList.IndexOf(_name)==-1)
			{
				if(c==this.myCamera){
					continue;
				}
				
				Debug.Log("CamToDel: "+_name);
				Destroy(c.gameObject);
			}
		}
		
	}
	
	/// <summary>
	/// Needs a started instance, and does nothing if myCamera has no CameraShake.
	/// </summary>
	public static void Shake()
	{
		if(instance._camShake != null)
			instance._camShake.Shake();
	}
	
}
