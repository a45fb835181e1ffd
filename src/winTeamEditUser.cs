/*
 * Edits one team member's status. Open fills a popup with three translated status names and
 * preselects the one matching the numeric status in Da[4]. onStatusChange records the picked name,
 * and SendTeamEditUser turns that name back into a number and sends it with the uid as "EditUser".
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

/// <summary>
/// windpw wyświetla oknoedycji użytkownika zespołu
/// 
/// </summary>
public class winTeamEditUser : WIN
{
    private string uid;
    private string nick;
    private string status;

    private List<string> L;

    private string nStatusName = string.Empty;

    public winTeamEditUser() {}

    #region public method
    public override void Open(ArrayList Da)
    {
        uid = (string)Da[2];
        nick = (string)Da[3];
        status = (string)Da[4];

        UIPopupList uiStatus = transform.Find("Status").GetComponent<UIPopupList>();


        L = new List<string>();
        L.Add(TranslateIT("SojuszStatus1"));
        L.Add(TranslateIT("SojuszStatus2"));
        L.Add(TranslateIT("SojuszStatus3"));

        uiStatus.items = L;

        // The status is 1-based and the list is 0-based, so status "2" selects L[1]; a value
        // outside 1 to 3 makes this index throw.
        int pos = Convert.ToInt32(status) - 1;
        uiStatus.value = L[pos];

        this.transform.Find("Nick").GetComponent<UILabel>().text = nick;
    }

    public  void onStatusChange()
    {
        nStatusName = UIPopupList.current.value;
    }

    public void SendTeamEditUser()
    {
        UIPopupList uiStatus = transform.Find("Status").GetComponent<UIPopupList>();
        int nStatusID = uiStatus.items.IndexOf(nStatusName);

        int UID = Convert.ToInt32(uid);
        // This undoes the 0-based index, so the third popup item sends status 3, matching the
        // offset used in Open.
        nStatusID = nStatusID + 1;
        GUIWindowsCtrl.getInstance().OnClickWinTeam("EditUser", new ArrayList() { UID, nStatusID });
    }
    #endregion

}
