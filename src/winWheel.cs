/*
 * Drives a prize-wheel window. Open reads server data to show the spin count, colour each slot
 * sprite, optionally start a spin toward a given sector, and show at most one reward entry.
 * BT_Spin asks the server for a spin. TurnWheel sets a target angle, and Update eases the wheel
 * toward it over four seconds, playing a tick for each slot crossed and requesting the reward when
 * the spin ends.
 */
using System.Collections;
using UnityEngine;

public class winWheel:WIN {
	public GameObject Wheel;
	public AudioClip TickSound;
	public UILabel Spins;
	public Transform Nagrody;
	public UIGrid NagrodyGrid;

	float _startAngle;
	bool _isStarted;
	float _currentLerpRotationTime;
	float _finalAngle;
	private int _sectors = 16;
	private int lastSlot;

	/// <summary>
	/// Da[2] holds [earned, round, total] spins, Da[3] holds the slot colours in slot order, and
	/// Da[4] holds an optional [type, value, hours] reward.
	/// </summary>
	public override void Open(ArrayList Da) {

		ArrayList SpinsData = (ArrayList)Da[2];
		ArrayList list = (ArrayList)Da[3];
		ArrayList ResData = (ArrayList)Da[4];
		
		int AktZdobytych = (int)SpinsData[0];
		int Round = (int)SpinsData[1];
		int Ilosc = (int)SpinsData[2];
		if (Spins) Spins.text =  string.Format("{0:N0}/{1:N0}",AktZdobytych,Ilosc) + "{Spins}";

		//Kolorki:
		for (int i = 1; i <= list.Count; i++) {
			string c=(list[i-1]).ToString();
			Transform Slot =Wheel.transform.Find("Slot" + i);
			if (!Slot) continue;
			UISprite Sprite = Slot.GetComponent<UISprite>();
			if (Sprite) Sprite.spriteName="WheelSlot"+c;
		}
		
		if (Round>0) TurnWheel(Round);
		//Nagrody
		UnityExtensions.SetActive(Nagrody,false);
		for (int i = NagrodyGrid.transform.childCount,j=0; j < i; j++) {
			Transform G= NagrodyGrid.transform.GetChild(j);
			G.gameObject.SetActive(false);
		}
		if (ResData.Count>0) {
			 string Type = (string) ResData[0];
			 int val = (int) ResData[1];
		     int Hours = (int) ResData[2];
			Transform R = NagrodyGrid.transform.Find(Type);
			if (R!=null) {
					string txt = (string) UC.LNG["WheelNagroda"+Type];
					txt = txt.Replace("{val}",val.ToString("N0"));
					txt = txt.Replace("{hours}",Hours.ToString("N0"));
					STT(R,"Val",txt);
					R.gameObject.SetActive(true);
			}
			UnityExtensions.SetActive(Nagrody,true);
			Debug.Log("Nagroda type: "+Type);
			NagrodyGrid.repositionNow = true;
		}
	}

	public void BT_Spin() {
		UnityExtensions.SetActive(Nagrody,false);
		
		if (_isStarted) return;
		
		ArrayList d=new ArrayList();
		d.Add("Wheel");
		d.Add("Spin");
		Send(d,true);
	}
	
	public void TurnWheel(int Sector) {
		_currentLerpRotationTime = 0f;

		int extraSpins = 5;
		// For sector 5 of 16, this gives 22.5*4 = 90°, so the final angle is -(1800+90) = -1890°:
		// five full turns plus the sector offset.
		float targetRot = (360f / _sectors)*(Sector-1);

		_finalAngle = -(extraSpins*360+targetRot);
		_isStarted = true;
	}

	void Update() {
		if (!_isStarted) return;
		float maxLerpRotationTime = 4f;
		
		// calculate how much have we moved in time:
		_currentLerpRotationTime += Time.deltaTime;

		// if we have overshot the wanted position - just set at the exact position:
		if (_currentLerpRotationTime > maxLerpRotationTime || Wheel.transform.eulerAngles.z == _finalAngle) {
			_currentLerpRotationTime = maxLerpRotationTime;
			
			_isStarted = false;
			// Keeps the next spin's starting angle within one turn of zero; for example, -1890 %
			// 360 = -90.
			_startAngle = _finalAngle % 360;

			ArrayList d=new ArrayList();
			d.Add("Wheel");
			d.Add("Reward");
			Send(d,true);
		}
		
		// LERP uses a float (0,1) to Lerp from one thing to another...

		float t = (_currentLerpRotationTime / maxLerpRotationTime);

		// Smootherstep easing: a t of 0.5 stays 0.5, while the speed falls to zero at both the
		// start and the end.
		t = t * t * t * (t * (6f * t - 15f) + 10f);

		float angle = Mathf.Lerp(_startAngle, _finalAngle, t);
		
		Wheel.transform.eulerAngles = new Vector3(0, 0, angle);
		
		int currentSlot = Mathf.FloorToInt(angle/(360f/_sectors));
		if (currentSlot != lastSlot)
		{
			SoundsManager.PlayUI(TickSound);
			lastSlot = currentSlot;
		}
	}
}
