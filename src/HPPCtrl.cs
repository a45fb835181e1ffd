/*
 * Shows a progress bar for a limited time. Set with a positive value fills the bar, makes it
 * visible and starts a countdown of CzasTrwania seconds, after which Update hides it; a value of
 * zero or less hides it at once.
 */
using UnityEngine;

public class HPPCtrl : MonoBehaviour {
	private UIProgressBar UIPB;
	public float CzasTrwania=3;
	public float Czas;
	private bool inUpdate=false;
	// Use this for initialization
	void Awake () {
		UIPB=transform.GetComponent<UIProgressBar>();
		ShowHide(0);
	}
	
	// Update is called once per frame
	void Update () {
		if(!inUpdate)return;
		if(Czas>0){
			Czas-=Time.deltaTime;
			if(Czas<=0){
				ShowHide(0);
				Czas=0;
				inUpdate=false;
			}
		}
	}
	
	public void Set(float v){
		if(v>0){
			UIPB.value=v;
			Czas=CzasTrwania;
			inUpdate=true;
			ShowHide(1);
		} else {
			Czas=0;
			inUpdate=false;
			ShowHide(0);
		}
	}
	
	void ShowHide(float a){
		UIPB.alpha=a;
	}
}
