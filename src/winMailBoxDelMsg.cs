/*
 * Asks to confirm deleting a message. Open keeps the message id and nick from Da[2] and Da[3] as
 * text and shows the nick. SendMailBoxDelMsg parses the id, sends a DelMsg mailbox action and
 * closes the window.
 */
using System;
using System.Collections;

public class winMailBoxDelMsg : WIN
{

    private string mid;
    private string nick;

    public override void Open(ArrayList Da)
    {
        mid = (string)Da[2];
        nick = (string)Da[3];
        transform.Find("Nick").GetComponent<UILabel>().text = nick;
    }

    public void SendMailBoxDelMsg()
    {
        int imid = Convert.ToInt32(mid);

        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        string action = "DelMsg";
        ArrayList D = new ArrayList();
        D.Add(imid);
        WCTRL.OnClickWinMailBox(action, D);

        CloseNow();
    }
}
