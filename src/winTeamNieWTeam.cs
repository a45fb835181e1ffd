/*
 * Reads a flag and two numbers from the list in Da[2], prints the numbers in the CreatePoziom and
 * AddPoziom labels, and shows BT_Create only when the flag is true; SendSojuszCreate sends
 * "Create".
 */
using System.Collections;
using UnityEngine;

public class winTeamNieWTeam : WIN {
public winTeamNieWTeam() {}

#region public method
public override void Open(ArrayList Da) {
    ArrayList BtnData = (ArrayList)Da[2];

    bool Visible = (bool)BtnData[0];
    int ZespolCenaDelta = (int)BtnData[1];
    int SojuszCenaDelta = (int)BtnData[2];


    UILabel uiCreatePoziom = transform.Find("CreatePoziom").GetComponent<UILabel>();
    UILabel uiAddPoziom = transform.Find("AddPoziom").GetComponent<UILabel>();

    uiCreatePoziom.text = ZespolCenaDelta.ToString();
    uiAddPoziom.text = SojuszCenaDelta.ToString();
    

    Transform btCreateSojusz = transform.Find("BT_Create");
    btCreateSojusz.gameObject.SetActive(Visible);
}

public void SendSojuszCreate()
{
    GUIWindowsCtrl.getInstance().OnClickWinTeam("Create");

}
#endregion
}
