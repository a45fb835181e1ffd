/*
 * Shows the nick of a blocked user and, when confirmed, sends a Del request for that user's uid.
 * Open stores the uid and nick from Da[2] and Da[3] as text. SendMailBoxBlackListDel parses the
 * uid with Convert.ToInt32 only at that point, so Open must run first.
 */
using System;
using System.Collections;

public class winMailBoxBlackListDel : WIN
{

    private string uid ;
    private string nick;
   

    public override void Open(ArrayList Da)
    {
        uid = (string)Da[2];
        nick = (string)Da[3];
        transform.Find("Nick").GetComponent<UILabel>().text = nick;
    }

    public void SendMailBoxBlackListDel()
    {
        int iuid = Convert.ToInt32(uid);

        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        string action = "Del";
        ArrayList D = new ArrayList();
        D.Add(iuid);
        WCTRL.OnClickWinMailBoxBlackList(action, D);
    }
}
