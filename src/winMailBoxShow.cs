/*
 * Lists one page of the mailbox and turns clicks into controller calls or requests. Open stops the
 * mailbox button blinking, sets the page buttons, destroys the old rows, builds one row per
 * message and raises isAfterUpdateData. Update then repositions the grid once on a later frame,
 * after Destroy has taken effect. Each row keeps the sender uid and message id in labels that
 * BT_ShowMsg and BT_DelMsg read back from the clicked row, and PAGE is kept for PageUp and
 * PageDown.
 */
using UnityEngine;
using System;
using System.Collections;

public class winMailBoxShow : WIN
{

    protected int PAGE = 0;
    public Transform Grid;
    public Transform RowPrefab;

    protected bool isAfterUpdateData = false;

    public override void Open(ArrayList Da)
    {
        GUIGameController.getInstance().ButtonBlink("BT_MailBox", false);

        // Da[2] holds the page and page count. Da[3] holds the rows, each a list of position,
        // message id, sender uid, nick, topic and a new flag.
        ArrayList D1 = (ArrayList)Da[2];
        ArrayList D = (ArrayList)Da[3];



        PAGE = (int)D1[0];
        int MAX_PAGE = (int)D1[1];

        bool enabled_up = true;
        bool enabled_down = true;
        // Up is off on page 1 and down is off on the last page, so PAGE - 1 and PAGE + 1 stay
        // within range.
        if (PAGE == 1)
            enabled_up = false;
        if (PAGE == MAX_PAGE)
            enabled_down = false;
        transform.Find("PageUp").GetComponent<UIButton>().isEnabled = enabled_up;
        transform.Find("PageDown").GetComponent<UIButton>().isEnabled = enabled_down;

        UIGrid gg = Grid.GetComponent<UIGrid>();

        for (int i = 0, imax = gg.transform.childCount; i < imax; i++)
        {
            Transform child = gg.transform.GetChild(i);
            Destroy(child.gameObject);
        };

        for (int i = 0, imax = D.Count; i < imax; i++)
        {

            ArrayList DD = (ArrayList)D[i];

            int pos = (int)DD[0];
            int mid = (int)DD[1];

            int uid = (int)DD[2];
            string nick = (string)DD[3];

            string topic = (string)DD[4];

            int isnew = (int)DD[5];

            Transform TR = Instantiate(RowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            TR.name = pos.ToString();
            TR.transform.parent = gg.transform;
            TR.Find("uid").GetComponent<UILabel>().text = uid.ToString();
            TR.Find("mid").GetComponent<UILabel>().text = mid.ToString();
            TR.Find("Pos").GetComponent<UILabel>().text = pos.ToString() + ".";
            TR.Find("Nick").GetComponent<UILabel>().text = nick;
            TR.Find("Topic").GetComponent<UILabel>().text = topic;
            // Only a flag of exactly 1 shows the New sprite; any other value sets an empty sprite
            // name.
            TR.Find("New").GetComponent<UISprite>().spriteName = (isnew == 1 ? "New" : "");

            // The copy was parented through transform.parent, which keeps the world transform, so
            // its scale is reset to 1. It is switched on because the template is hidden at the end
            // of Open.
            TR.localScale = new Vector3(1, 1, 1);
            TR.gameObject.SetActive(true);
            TR.gameObject.layer = gg.gameObject.layer;
        }
        RowPrefab.gameObject.SetActive(false);
        isAfterUpdateData = true;
    }
    void Update()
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
        // The clicked control's parent is the row. Its uid label is parsed with Convert.ToInt32
        // and passed as the only item of a Msg action.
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
        WCTRL.OnClickMailBoxNew();
    }
    public void BT_BlackList()
    {
        // This button sends its MailBoxBlackList Show request directly through Send instead of
        // through the controller.
        ArrayList W = new ArrayList();
        W.Add("MailBoxBlackList");
        W.Add("Show");
        Send(W, true);
    }
    public void PageUp()
    {
        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        string action = "Show";

        ArrayList D = new ArrayList();
        D.Add(PAGE - 1);
        WCTRL.OnClickWinMailBox(action, D);
    }
    public void PageDown()
    {
        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        string action = "Show";

        ArrayList D = new ArrayList();
        D.Add(PAGE + 1);
        WCTRL.OnClickWinMailBox(action, D);

    }
    public void BT_DelMsg()
    {

        // Passes the message id and nick of the clicked row, still as text, to the controller's
        // delete step.
        Transform TO = UICamera.hoveredObject.transform;
        Transform WW = TO.parent;
        string smid = WW.Find("mid").GetComponent<UILabel>().text;
        string sNick = WW.Find("Nick").GetComponent<UILabel>().text;

        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        WCTRL.OnClickWinMailBoxDelMsg(smid, sNick);

    }
}
