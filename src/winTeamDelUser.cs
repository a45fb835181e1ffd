/*
 * Confirms removal of one team member. Open takes the uid and nick from Da[2] and Da[3], and
 * SendTeamDelUser sends the uid as an int with "DelUser" and then closes.
 */
using System.Collections;
using UnityEngine;

public class winTeamDelUser : WIN {
private string uid;
private string nick;
public winTeamDelUser() {}

#region public method
public override void Open(ArrayList Da)
{
    uid = (string)Da[2];
    nick = (string)Da[3];
    this.transform.Find("Nick").GetComponent<UILabel>().text = nick;
}

public void SendTeamDelUser()
{
    int UID = System.Convert.ToInt32(uid);
    GUIWindowsCtrl.getInstance().OnClickWinTeam("DelUser", new ArrayList() { UID });
    CloseNow();
}
#endregion
}
