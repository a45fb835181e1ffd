/*
 * Shows one of three children, State1 to State3, chosen from a value P that is passed in through
 * UpdateState. After each swap it calls ReinitMaterials on the Glow component.
 */
using UnityEngine;

public class CarCtrl : MonoBehaviour {
	
	private GameObject MR1 = null;
	private GameObject MR2 = null;
	private GameObject MR3 = null;
	
	private int LastState=0;
	
	public bool CanChangeState;
	
	private float P=100;
	// Use this for initialization
	void Start () {
	
		// Without a State1 child, CanChangeState stays false and Update returns at once, so the
		// missing children are never used.
		if(transform.Find("State1")==null)
		{
			return;
		}
		MR1 = transform.Find("State1").gameObject;
		MR2 = transform.Find("State2").gameObject;
		MR3 = transform.Find("State3").gameObject;
		
		CanChangeState = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!CanChangeState)
		{
			return;
		}
		
		
		// P above 50 picks State1, 0 < P <= 50 picks State2, and P <= 0 picks State3; for example,
		// P = 50 picks State2. LastState makes each swap happen once per change rather than every
		// frame.
		if(P>50)
		{
			if(LastState!=1)
			{
				MR1.SetActive(true);
				MR2.SetActive(false);
				MR3.SetActive(false);
				GetComponent<Glow>().ReinitMaterials();
				LastState=1;
			}
		}
		
		
		if(P<=50 && P>0)
		{
			if(LastState!=2)
			{
				MR1.SetActive(false);
				MR2.SetActive(true);
				MR3.SetActive(false);
				GetComponent<Glow>().ReinitMaterials();
				LastState=2;
			}
		}
		
		if(P<=0)
		{
			if(LastState!=3)
			{
		
				MR1.SetActive(false);
				MR2.SetActive(false);
				MR3.SetActive(true);
				GetComponent<Glow>().ReinitMaterials();
				LastState=3;
			}
		}
	}
	
	
	public void UpdateState(float p)
	{
		P=p;
	}
}
