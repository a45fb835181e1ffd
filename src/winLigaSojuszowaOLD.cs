/*
 * Shows one page of an alliance league ranking with a tab menu and page navigation, and turns
 * clicks into requests. Open unpacks the payload, rebuilds both grids, sets the button states and
 * raises isAfterUpdateData, so that Update repositions the grids once on a later frame. TAB, PTAB,
 * PAGE and MAX_PAGE hold the state of the shown page. Every navigation handler resends them
 * through SEND with only the page or tab changed, so Open must have run before any of them is
 * clicked.
 */
using System;
using System.Collections;
using UnityEngine;

public class winLigaSojuszowaOLD : WIN
{
    public Transform GridMenu;
    public Transform RowPrefabMainMenu;

    public Transform TopMenu;

    public Transform NavigationPage;

    public Transform GridElimination;
    public Transform RowPrefabElimination;

    /// <summary>
    /// Set at the end of Open and cleared by Update after one call to AfterUpdateData, so the grids
    /// are laid out once per Open on a following frame.
    /// </summary>
    protected bool isAfterUpdateData = false;


    protected string TAB = "";
    protected string PTAB = "";
    protected int PAGE = 0;
    protected int MAX_PAGE = 0;

    protected ArrayList MENU;
    /// <summary>
    /// Da[2] is the list of tab names, Da[3] holds TAB, PTAB, PAGE and MAX_PAGE in that order, and
    /// Da[4] holds the ranking rows; the first two entries of Da are not read here.
    /// </summary>
    public override void Open(ArrayList Da)
    {

        ArrayList MM = (ArrayList)Da[2];
        MENU = (ArrayList)Da[3];
        ArrayList ELIMINACJA = (ArrayList)Da[4];

        TAB = (string)MENU[0];
        PTAB = (string)MENU[1];

        PAGE = (int)MENU[2];
        MAX_PAGE = (int)MENU[3];

        CleanGrid(GridMenu);
        for (int i = 0, imax = MM.Count; i < imax; i++)
        {

            string u = (string)MM[i];

            Transform TR = Add2Grid(GridMenu, RowPrefabMainMenu);
            UILabel LBL = TR.Find("Label").GetComponent<UILabel>();

            // The label gets a braced key built from the tab name, so tab X gives
            // {lng_AllianceLeagueX}, while the val field keeps the bare name that BT_MAIN_MENU
            // reads back.
            LBL.text = "{lng_AllianceLeague" + u + "}";
            STT(TR, "val", u);

            UIButton BTN = TR.GetComponent<UIButton>();
            // The button of the tab already shown is disabled, so that tab cannot be requested
            // again from the menu.
            bool is_Enabled = (u != TAB);
            SetButtonEnabled(BTN, is_Enabled);
        }

        bool SM = (PTAB != "");
        TopMenu.gameObject.SetActive(SM);

        // Navigation is shown only with two or more pages. On page 1 the home and up buttons are
        // off, and on the last page down and end are off, so page 3 of 5 leaves all four on. With
        // MAX_PAGE 1 the bar is hidden.
        bool Pages = (MAX_PAGE > 1);
        NavigationPage.gameObject.SetActive(Pages);
        if (Pages)
        {
            bool enabled_up = true;
            bool enabled_down = true;
            bool enabled_up_home = true;
            bool enabled_down_end = true;

            if (PAGE == 1)
            {
                enabled_up = false;
                enabled_up_home = false;
            }
            if (PAGE == MAX_PAGE)
            {
                enabled_down = false;
                enabled_down_end = false;
            }
            NavigationPage.Find("PageUpHome").GetComponent<UIButton>().isEnabled = enabled_up_home;
            NavigationPage.Find("PageUp").GetComponent<UIButton>().isEnabled = enabled_up;
            NavigationPage.Find("PageDown").GetComponent<UIButton>().isEnabled = enabled_down;
            NavigationPage.Find("PageDownEnd").GetComponent<UIButton>().isEnabled = enabled_down_end;

        }
        CleanGrid(GridElimination);
        int SID = Me.SojID;
        for (int i = 0, imax = ELIMINACJA.Count; i < imax; i++)
        {

            // Each row is a list of seven values: position, alliance id, short name, full name,
            // points, uid and position change.
            ArrayList u = (ArrayList)ELIMINACJA[i];

            int pos = (int)u[0];
            int sid = (int)u[1];
            string sname = (string)u[2];
            string sname_desc = (string)u[3];
            int pkt = (int)u[4];

            int uid = (int)u[5];
            int pos_change = (int)u[6];

            Transform TR = Add2Grid(GridElimination, RowPrefabElimination);
            STT(TR, "sid", sid.ToString());
            STT(TR, "uid", uid.ToString());
            STT(TR, "Pos", pos.ToString() + ".");
            STT(TR, "Short", sname);
            STT(TR, "Nazwa", sname_desc);
            STT(TR, "Pkt", pkt.ToString());

            // The arrow follows only the sign of pos_change: positive gives up, negative gives
            // down, and zero keeps none.
            UISprite SPR = TR.Find("PosChange").GetComponent<UISprite>();
            SPR.spriteName = "none";
            if (pos_change > 0)
            {
                SPR.spriteName = "arrowRank_up";
            }
            else if (pos_change < 0)
            {
                SPR.spriteName = "arrowRank_down";
            };

            // The row whose sid equals Me.SojID gets a green background at half alpha.
            if (SID == sid)
            {
                TR.Find("Tlo").GetComponent<UISprite>().color = Color.green;
                TR.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f;
            }
        }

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
        UIGrid gg = GridMenu.GetComponent<UIGrid>();
        gg.Reposition();
        gg = GridElimination.GetComponent<UIGrid>();
        gg.Reposition();
    }
    public void BT_MAIN_MENU()
    {
        // Reads the val label of the hovered menu row and asks for that tab with an empty sub tab
        // and page 0.
        Transform T = UICamera.hoveredObject.transform;
        string ChoiceTag = T.Find("val").GetComponent<UILabel>().text;


        SEND(ChoiceTag, "", 0);
    }

    /// <summary>
    /// Packs the request as LigaSojuszowa, tab, sub tab and page, in that order, and passes it to
    /// Send.
    /// </summary>
    public void SEND(string t, string pt, int p)
    {
        ArrayList W = new ArrayList();
        W.Add("LigaSojuszowa");
        W.Add(t);
        W.Add(pt);
        W.Add(p);
        Send(W, true);
    }
    public void PageUpHome()
    {
        SEND(TAB, PTAB, 1);
    }
    /// <summary>
    /// The page handlers rely on the enabled states set in Open to keep PAGE - 1 and PAGE + 1
    /// within 1 to MAX_PAGE.
    /// </summary>
    public void PageUp()
    {
        SEND(TAB, PTAB, PAGE - 1);
    }
    /// <summary>
    /// Asks for page 0 of the current tab, the same page value that BT_MAIN_MENU sends.
    /// </summary>
    public void PageMe()
    {
        SEND(TAB, PTAB, 0);
    }
    public void PageDown()
    {
        SEND(TAB, PTAB, PAGE + 1);
    }
    public void PageDownEnd()
    {
        SEND(TAB, PTAB, MAX_PAGE);
    }
    public void BT_ShowMsg()
    {
        // The clicked control's parent is the row. Its uid label is parsed with Convert.ToInt32,
        // which throws on text that is not a number, and the uid is passed on as the only item of
        // a Msg action.
        Transform TO = UICamera.hoveredObject.transform;
        Transform WW = TO.parent;

        string suid = WW.Find("uid").GetComponent<UILabel>().text;
        int uid = Convert.ToInt32(suid);
        Debug.Log("uid:" + uid);

        GUIWindowsCtrl WCTRL = GUIWindowsCtrl.getInstance();
        string action = "Msg";
        ArrayList D = new ArrayList();
        D.Add(uid);
        WCTRL.OnClickWinMailBox(action, D);

    }
}
