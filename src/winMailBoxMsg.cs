/*
 * Shows one page of the conversation with one other user and sends replies and page requests back
 * through the mailbox controller. Open reads both parties' ids and nicks, sets the page buttons,
 * destroys the old rows, clears the reply box and builds one row per message before raising
 * isAfterUpdateData. BT_Send and the page handlers send the fUID and PAGE kept from Open, so they
 * refer to the conversation opened last.
 */
using System.Collections;
using UnityEngine;

public class winMailBoxMsg : WIN
{
    protected int PAGE = 0;
    public Transform Grid;
    public Transform RowPrefab;

    protected bool isAfterUpdateData = false;

    protected int UID = 0;
    protected int fUID = 0;
    protected string NICK = "";
    protected string fNICK = "";

    public override void Open(ArrayList Da)
    {
        // Da[2] holds the own uid and nick and the other party's uid and nick. Da[3] holds the
        // page and page count, and Da[4] the messages, each a list of position, sender uid, text
        // and date.
        ArrayList D0 = (ArrayList)Da[2];
        ArrayList D3 = (ArrayList)Da[3];
        ArrayList D4 = (ArrayList)Da[4];

        UID = (int)D0[0];
        NICK = (string)D0[1];
        fUID = (int)D0[2];
        fNICK = (string)D0[3];
        PAGE = (int)D3[0];
        int MAX_PAGE = (int)D3[1];

        bool enabled_up = true;
        bool enabled_down = true;
        if (PAGE == 1)
            enabled_up = false;
        if (PAGE == MAX_PAGE)
            enabled_down = false;
        transform.Find("PageUp").GetComponent<UIButton>().isEnabled = enabled_up;
        transform.Find("PageDown").GetComponent<UIButton>().isEnabled = enabled_down;

        UIGrid gg = Grid.GetComponent<UIGrid>();

        // Destroy removes objects only at the end of the frame, so the old rows are still children
        // while the new ones are added. This is why the grid is repositioned on a later Update.
        for (int i = 0, imax = gg.transform.childCount; i < imax; i++)
        {
            Transform child = gg.transform.GetChild(i);
            Destroy(child.gameObject);
        };
        // Both the shown label and the input's value are cleared, so no reply text carries over.
        transform.Find("NewMsg").GetComponentInChildren<UILabel>().text = "";
        transform.Find("NewMsg").GetComponent<UIInput>().value = "";

        for (int i = 0, imax = D4.Count; i < imax; i++)
        {
            ArrayList D = (ArrayList)D4[i];
            int pos = (int)D[0];
            int uid = (int)D[1];
            string sMsg = (string)D[2];
            string sData = (string)D[3];
            
            Transform TR = Instantiate(RowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            TR.name = pos.ToString();
            TR.transform.parent = gg.transform;
            string sNick = "";
            // The sender's nick is shown in green for the own uid and in red for the other party,
            // using colour tags closed by [-]. If uid matches both, red wins because it is checked
            // second, and a sender matching neither gets an empty nick.
            if (uid == UID)
            {
                sNick = "[00ff00]" + NICK + "[-]";
            }
            if (uid == fUID)
            {
                sNick = "[ff0000]" + fNICK + "[-]";
            }
            TR.Find("Nick").GetComponent<UILabel>().text = sNick;

            TR.Find("Msg").GetComponent<UILabel>().text = sMsg;
            TR.Find("Date").GetComponent<UILabel>().text = sData;
            // Setting parent through transform.parent keeps the world transform, so the local
            // scale is reset to 1 and the layer is copied from the grid.
            TR.localScale = new Vector3(1, 1, 1);
            // Copies take the template's active state, and the template is hidden at the end of
            // each Open, so each copy is switched on here.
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
    public void BT_Send()
    {
        // The reply is read from the label under NewMsg. It is sent as a Msg action with the other
        // party's uid and a 1 in the slot that the page handlers use for the page.
        string MSG = transform.Find("NewMsg").GetComponentInChildren<UILabel>().text;

        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        string action = "Msg";
        ArrayList D = new ArrayList();
        D.Add(fUID);
        D.Add(1);
        D.Add(MSG);
        WCTRL.OnClickWinMailBox(action, D);

    }

    public void PageUp()
    {
        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        string action = "Msg";

        ArrayList D = new ArrayList();
        D.Add(fUID);
        D.Add(PAGE - 1);
        WCTRL.OnClickWinMailBox(action, D);

    }
    public void PageDown()
    {
        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        string action = "Msg";

        ArrayList D = new ArrayList();
        D.Add(fUID);
        D.Add(PAGE + 1);
        WCTRL.OnClickWinMailBox(action, D);

    }
}
