/*
 * Opens a form for starting a mail to a typed nick. Open shows the first item of an optional list
 * in Da[2] in the MSG label. SendMailBoxNew sends the text of the label under Nick as a New
 * mailbox action and closes the window.
 */
using System.Collections;

public class winMailBoxNew : WIN
{
    public override void Open(ArrayList Da)
    {
        string nick = string.Empty;
        ArrayList D = null;
        if (Da.Count > 2)
        {
            D = (ArrayList)Da[2];
        };
        if (D != null && D.Count > 0)
        {
            nick = (string)D[0];
        };
        transform.Find("MSG").GetComponent<UILabel>().text = nick;
    }
    public void SendMailBoxNew()
    {



        string nick = transform.Find("Nick").GetComponentInChildren<UILabel>().text;

        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        string action = "New";
        ArrayList D = new ArrayList();
        D.Add(nick);
        WCTRL.OnClickWinMailBox(action, D);

        CloseNow();
    }
}
