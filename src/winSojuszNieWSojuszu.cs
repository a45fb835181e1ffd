/*
 * Fills the not-in-alliance window from a three-value payload: whether creating an alliance is
 * allowed, plus two level numbers shown as labels. The create button is shown only when creating
 * is allowed, and pressing it sends a create request.
 */
using System.Collections;
using UnityEngine;

public class winSojuszNieWSojuszu : WIN
{
    public winSojuszNieWSojuszu()
    {
    }

    public override void Open(ArrayList Da)
    {
		//	parse incoming data
		var A = (ArrayList)Da[2];
		
		var pCanCreate		= (bool)A[0];
		
		int pCreatePoziom	= (int)A[1];
		
		int pAddPoziom = (int)A[2];

		UILabel BT_Create_Label = transform.Find("SojuszCreatePoziom").GetComponent<UILabel>();
		UILabel BT_Add_Label = transform.Find("SojuszAddPoziom").GetComponent<UILabel>();
		
		BT_Create_Label.text = pCreatePoziom.ToString();
		BT_Add_Label.text = pAddPoziom.ToString();
		Transform BT_Create = transform.Find("BT_Create");
		BT_Create.gameObject.SetActive(pCanCreate);
	}
	
    public void SendSojuszCreate() {
        GUIWindowsCtrl.getInstance().OnClickWinSojusz("Create");
    }

}
