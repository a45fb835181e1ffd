/*
 * Counts seconds down to zero and shows the time left as optional days plus HH:MM, adding :SS when
 * ShowSeconds is on. FixedUpdate adds up elapsed time, and each whole second lowers TimeLeft by
 * one and redraws. At zero the counter notifies its parent and onEnd, may hide Parent, and then
 * disables itself. Set(int) restarts it.
 */
using UnityEngine;
using System;
public class DayTimeCounter : MonoBehaviour 
{
	public UnityEngine.Transform Parent;
	public UnityEngine.Transform Label;
	public UnityEngine.Transform RefreshWIN;
	private float t1;
	public Action onEnd;
	public bool HideOnEnd=true; //czy jak ,wygaśnie to ukryj
	public bool ShowSeconds=true;
 	public int TimeLeft=86410;
	public string Day="Day";
	public string Days="Days";
	void Start () {
	}
	
	void FixedUpdate () {
	

		t1+=Time.deltaTime;
		// Once at least a second has built up, the accumulator starts again from zero.
		if (t1>=1)
		{	
			t1=0;
			TimeLeft--;
			Upd();
		}
	}
	
	void Upd()
	{
		if (TimeLeft<=0)
		{
			transform.parent.SendMessage("DayTimeCounterEnd",SendMessageOptions.DontRequireReceiver);
			if (onEnd!=null)
				onEnd();
			if (HideOnEnd && Parent!=null)
				Parent.gameObject.SetActive(false);
			enabled=false;
			return;
		}
	
	
		// For TimeLeft 90061 this gives 1 day with 3661 left, then 1 hour with 61 left, then 1
		// minute and 1 second, shown as "1 Day, 01:01" plus ":01" when seconds are shown.
		int days=TimeLeft/86400;
		int left_h=TimeLeft-days*86400;
		int Hours=left_h/3600;
		int left_m=left_h-Hours*3600;
		int Minutes=left_m/60;
		int left_s=left_m-Minutes*60;
		int Seconds=left_s;
		string add= days>0 ? days.ToString()+" "+(days==1?Day:Days)+", " : string.Empty;
		// Below a minute, seconds are forced on and stay on afterwards, because ShowSeconds is
		// never reset.
		if (TimeLeft<60)
		{
			//jak mamniej jak minute to pokazuj sekundy
			ShowSeconds=true;
		}
		this.Label.GetComponent<UILabel>().text=add+Hours.ToString("D2")+":"+Minutes.ToString("D2");
		if (ShowSeconds)
		{
			this.Label.GetComponent<UILabel>().text+=":"+Seconds.ToString("D2");
		}
	}
	public void Set(int t)
	{
		t1=0;
		
		
		TimeLeft=t;
		// A zero or negative time is stored, but the counter is neither enabled nor redrawn, and
		// Parent is not shown.
		if (t<=0)
			return;
		enabled=true;
		Upd();
		if (Parent!=null)
			Parent.gameObject.SetActive(true);	
	
	}
	
	/// <summary>
	/// Replaces the label text; if the countdown is still enabled, its next tick overwrites this
	/// text.
	/// </summary>
	public void Set(string msg)
	{
		this.Label.GetComponent<UILabel>().text=msg;
	}
}
