/*
 * Base window behaviour that derived windows extend by overriding Open, AfterOpen and AfterClose.
 * Init has to run before closing, bringing to front or goOnOff, because it stores the
 * GUIWindowsCtrl instance and the window's GameObject that these use. It also renames that
 * GameObject, and CloseNow passes this name to the controller. The rest are shared helpers for
 * filling grids and popups, toggling children and buttons, sending data and a timed close driven
 * by a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WIN : MonoBehaviourExt
{
	[HideInInspector]
	public GUIWindowsCtrl GUIWC;
	[HideInInspector]
	public GameObject winGO;

	[HideInInspector]
	public WIN ()
	{

	}

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// The GameObject name set here is the key that CloseNow later hands to CloseWindow.
	/// </summary>
	public void Init (string win_name)
	{
		GUIWC = GUIWindowsCtrl.getInstance ();
		winGO = transform.gameObject;
		winGO.name = win_name;
	}

	public void SetSprite (Transform parent, string childName, string spriteName)
	{
		var child = (parent.Find (childName) != null) ? parent.Find (childName).gameObject : null;
		if (child == null) {
			return;
		}
		var spr = child.GetComponent<UISprite> ();
		if (spr == null) {
			return;
		}
		spr.spriteName = spriteName;
	}
	
	public void goOnOff (string childName, bool active)
	{
		Transform t = winGO.transform.Find (childName);
		if (t == null) {
			return;
		}
		t.gameObject.SetActive (active);
	}

	public void Say (object o) {
		Debug.Log (o);
	}

	public void SayError (object o) {
		Debug.LogError (o);
	}
	
	public virtual void Open (ArrayList D)
	{
		Say ("WinOpen :(");
	}

	public virtual void AfterOpen ()
	{
	}

	public void CloseNow ()
	{
		GUIWC.CloseWindow (winGO.name);
		AfterClose ();
	}

	public virtual void AfterClose ()
	{
	}

	public void OnHoverOver ()
	{
	
	}

	public void OnHoverOut ()
	{
		
	}

	public void OnHover (bool isOver)
	{
	
	}

	void OnClick ()
	{
		toFront ();
	}

	public void toFront ()
	{
		GUIWC.toFront (this);
	}

	public void Close (float time)
	{
		// Stopping by name first means a second call restarts the countdown instead of running two
		// at once.
		StopCoroutine ("CloseT");
		StartCoroutine ("CloseT", time);
	}
	
	public IEnumerator CloseT (float time)
	{
		Transform ct = transform.Find ("CloseTime");
		GameObject go = (ct != null) ? ct.gameObject : null;
		UILabel uil = null;
		if (go != null) {
			uil = go.GetComponent<UILabel> ();	
		}
		// Counts down in whole seconds. With time 2.5 the label shows 2, 1 and 0, one second
		// apart, and the window closes after the third wait.
		while (time > 0) {
			int leftTime = (int)time;
			if (uil != null) {
				uil.text = leftTime.ToString ();
			}
			yield return new WaitForSeconds (1);
			time--;
		}
		
		CloseNow ();
	}

	public void Send (ArrayList D, bool MainServerForce = true)
	{
		// Only an explicit false with a connected UC.NCW takes this route. The default true skips
		// it; then UC.NC sends if connected, and otherwise the data is only logged.
		if(!MainServerForce && UC.NCW != null && UC.NCW.isConnected)
		{
			UC.NCW.Send (PID.Windows, D);
			return;
		}

		if (UC.NC.isConnected) {
			UC.NC.Send (PID.Windows, D);
		} else {
			Debug.Log ("NC Disconnected");	
		}
	}
		
	public void TranslateAll ()
	{
		// GetComponentsInChildren without includeInactive skips labels under inactive objects, so
		// those keep their text.
		var list = winGO.GetComponentsInChildren<UILabel>();
		foreach (var l in list) {
			l.text = Translate(l.text);	
		}
	}
	
	public void CleanGrid (UIGrid UIG)
	{
		if (UIG == null) {	
			return;
		}
		int ChildCnt = UIG.transform.childCount;
		// Destroy is deferred to the end of the frame, so childCount and the indices stay valid
		// while looping. Inactive children, such as hidden row templates, are kept.
		for (int i = 0; i < ChildCnt; i++) {
			Transform child = UIG.transform.GetChild (i);
			if (!child.gameObject.activeSelf) {
				continue;
			}
			Destroy (child.gameObject);
		}
		UIG.repositionNow = true;
	}

	public void CleanGrid (Transform Grid)
	{
		var UIG = Grid.GetComponent<UIGrid>();
		CleanGrid(UIG);
	}

	public void CleanChildrens (Transform t, bool UnActiveStay = true)
	{
		int ChildCnt = t.childCount;
		for (int i = 0; i < ChildCnt; i++) {
			Transform child = t.GetChild (i);
			if (UnActiveStay && !child.gameObject.activeSelf) {		
				continue;
			}
			Destroy (child.gameObject);
		}
	}

	public Transform Add2Grid (UIGrid tGrid, Transform Prefab)
	{
		return Add2Grid(tGrid.transform, Prefab);
	}

	public T Add2Grid<T> (UIGrid Grid, T Prefab) where T : Component
	{		
		T newOne = GameObject.Instantiate (Prefab, new Vector3 (0, 0, 0), Quaternion.identity);
		// The clone is named after the child count before it is parented, giving "0", "1" and so
		// on. Children destroyed earlier in the same frame still count.
		newOne.name = Grid.transform.childCount.ToString ();
		newOne.transform.SetParent (Grid.transform);
		// Local scale is reset because parenting keeps world scale. The clone is activated because
		// the templates passed in by the windows are kept inactive.
		newOne.transform.localScale = new Vector3 (1, 1, 1);
		newOne.gameObject.layer = Grid.gameObject.layer;
		newOne.gameObject.SetActive (true);
		return newOne;		
	}

	public T AddChild<T> (Transform parent, T prefab) where T : Component
	{
		T newOne = GameObject.Instantiate (prefab, new Vector3 (0, 0, 0), Quaternion.identity);
		newOne.name = parent.childCount.ToString ();
		newOne.transform.SetParent (parent);
		newOne.transform.localScale = new Vector3 (1, 1, 1);
		newOne.gameObject.layer = parent.gameObject.layer;
		newOne.gameObject.SetActive (true);
		return newOne;	
	}

	public Transform Add2Grid (Transform Grid, Transform Prefab)
	{
		UIGrid uiGrid = Grid.GetComponent<UIGrid> ();
		return Add2Grid<Transform>(uiGrid, Prefab);
	}

	public void SetButtonEnabled (UIButton uib, bool s)
	{
		if (s) {
			uib.enabled = true;
			uib.SetState (UIButtonColor.State.Normal, true);
		} else {
			uib.enabled = false;
			uib.SetState (UIButtonColor.State.Disabled, true);
		}
	}

	public void SetActive (Transform t, string cName, bool b)
	{
		if (t == null) {
			t = transform;
		}
		Transform child = t.Find (cName);
		if (child != null) {			
			child.gameObject.SetActive (b);
		}
	}

	//Util
	public List<string> FillPopupList (UIPopupList uipl, ArrayList data)
	{		
		return FillPopupList (uipl, data, null);;
	}
	
	public List<string> FillPopupList (UIPopupList uipl, ArrayList data, string select)
	{
		var d = new List<string> ();
		for (int i = 0; i < data.Count; i++) {						
			string s = (string)data [i];
			d.Add (s);
		}
		uipl.items = d;
		// A select value that is null or not in the list falls back to the first item.
		uipl.value = (select != null && d.Contains (select)) ? select : d [0];
		return d;
	}
}
