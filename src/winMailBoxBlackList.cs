/*
 * Lists one page of blocked users and turns row and page clicks into mailbox controller calls.
 * Open stops the mailbox button blinking, sets the page buttons, rebuilds the grid from the rows
 * and raises isAfterUpdateData, so that Update repositions the grid once on a later frame. PAGE is
 * kept for the page handlers. Each row keeps its uid and nick in labels that BT_ShowMsg and BT_Del
 * read back from the clicked row.
 */
using System;
using System.Collections;
using UnityEngine;

public class winMailBoxBlackList : WIN
{
    protected int PAGE = 0;
    public Transform Grid;
    public Transform RowPrefab;

    protected bool isAfterUpdateData = false;

    public override void Open(ArrayList Da)
    {
        GUIGameController.getInstance().ButtonBlink("BT_MailBox", false);
        // Da[2] holds the current page and the page count, and Da[3] holds the rows, each a list
        // of position, uid and nick.
        ArrayList D1 = (ArrayList)Da[2];
        ArrayList D =  (ArrayList)Da[3];

        PAGE         =           (int)D1[0];
        int MAX_PAGE =           (int)D1[1];

        bool enabled_up = true;
        bool enabled_down = true;
        // Up is off on page 1 and down is off on the last page; with a single page both are off.
        if (PAGE == 1)
            enabled_up = false;
        if (PAGE == MAX_PAGE)
            enabled_down = false;
        transform.Find("PageUp").GetComponent<UIButton>().isEnabled = enabled_up;
        transform.Find("PageDown").GetComponent<UIButton>().isEnabled = enabled_down;

        CleanGrid(Grid);
        for (int i = 0, imax = D.Count; i < imax; i++)
        {
            ArrayList DD = (ArrayList)D[i];

            int pos = (int)DD[0];
            int uid = (int)DD[1];
            string nick = (string)DD[2];

            Transform TR = Add2Grid(Grid, RowPrefab);
            // Each row is named after its position.
            TR.name = pos.ToString();
            TR.Find("uid").GetComponent<UILabel>().text = uid.ToString();
            TR.Find("Pos").GetComponent<UILabel>().text = pos.ToString()+".";
            TR.Find("Nick").GetComponent<UILabel>().text = nick;

        }
        // Hides the template row once the copies are built.
        RowPrefab.gameObject.SetActive(false);
        isAfterUpdateData = true;
    }
    protected void Update()
    {
        if (isAfterUpdateData)
        {
            AfterUpdateData();
            isAfterUpdateData = false;
        }
    }
    public void AfterUpdateData()
    {
        UIGrid gg = Grid.GetComponent<UIGrid>();
        gg.Reposition();
    }
    public void BT_ShowMsg()
    {
        Transform TO = UICamera.hoveredObject.transform;
        Transform WW = TO.parent;
        string suid = WW.Find("uid").GetComponent<UILabel>().text;
        int uid = Convert.ToInt32(suid);

        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        string action = "Msg";
        ArrayList D = new ArrayList();
        D.Add(uid);
        WCTRL.OnClickWinMailBox(action, D);

    }
    public void BT_New()
    {
        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        WCTRL.OnClickMailBoxBlackListNew();
    }
    /// <summary>
    /// Asks for the neighbouring page with the Show action; the enabled states set in Open keep the
    /// number within range.
    /// </summary>
    public void PageUp()
    {
        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        string action = "Show";

        ArrayList D = new ArrayList();
        D.Add(PAGE - 1);
        WCTRL.OnClickWinMailBoxBlackList(action, D);
    }
    public void PageDown()
    {
        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        string action = "Show";

        ArrayList D = new ArrayList();
        D.Add(PAGE + 1);
        WCTRL.OnClickWinMailBoxBlackList(action, D);

    }
    public void BT_Del()
    {
     
        // Reads the uid and nick from the hovered control's row and hands them, still as text, to
        // the controller's delete step.
        Transform TO = UICamera.hoveredObject.transform;
        Transform WW = TO.parent;
        string suid = WW.Find("uid").GetComponent<UILabel>().text;
        string sNick = WW.Find("Nick").GetComponent<UILabel>().text;
       
        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        WCTRL.OnClickWinMailBoxBlackListDel(suid, sNick);
        
    }
}
