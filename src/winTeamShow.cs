/*
 * Shows one team as a list of member slots. Open reads Da[2] as header data plus member rows,
 * destroys the previous rows, fills the header labels, flag, avatar and elite bar, then clones
 * RowPrefab once per slot, filling the first slots with members and leaving the rest empty. Each
 * row keeps its member's uid, nick and numeric status in labels, which the row buttons read back
 * through the hovered object's parent to open the delete, edit or mail windows.
 */
using System;
using System.Collections;
using UnityEngine;

public class winTeamShow : WIN
{
    public Transform Grid;
    public Transform Scroll;
    public Transform RowPrefab;
    protected bool isAfterUpdateData;

    public winTeamShow()
    {
    }

    public override void Open(ArrayList Da)
    {
        ArrayList ZespolArray = (ArrayList)Da[2];

        ArrayList ZespolData = (ArrayList)ZespolArray[0];
        ArrayList ZespolRows = (ArrayList)ZespolArray[1];

        // uzuwam dotychczasowe
        UIGrid uiGrid = Grid.GetComponent<UIGrid>();
        // Children are read by increasing index without shifting because Object.Destroy removes
        // them only at the end of the frame; the count is taken once before the loop.
        for (int i = uiGrid.transform.childCount, j = 0; j < i; j++)
        {
            var child = uiGrid.transform.GetChild(j);
            UnityEngine.Object.Destroy(child.gameObject);
        }

        int ID = (int)ZespolData[0];
        int SojuszID = (int)ZespolData[1];
        string Tag = (string)ZespolData[2];
        string Nazwa = (string)ZespolData[3];
        string Flaga = (string)ZespolData[4];
        bool Pending = (bool)ZespolData[5];
        int Poziom = (int)ZespolData[6];
        int ScoreElite = (int)ZespolData[7];
        int ScoreEliteRequired = (int)ZespolData[8];
        bool ZaproszenieWysylanie = (bool)ZespolData[9];
        string Av = (string)ZespolData[10];




        // The invitation block is shown only when SojuszID is 0.
        bool visibleZaproszenie = (SojuszID == 0);

        transform.Find("Zaproszenie").gameObject.SetActive(visibleZaproszenie);

        // NGUI colour tags draw the bracketed tag in grey, so Tag "ABC" and Nazwa "Team" show as
        // [ABC] Team with [ABC] grey.
        transform.Find("Nazwa").GetComponent<UILabel>().text = "[a9a9a9][" + Tag + "][-] " + Nazwa;

        // Float division gives the bar fraction, so 30 of 120 gives 0.25 where integer division
        // would give 0.
        transform.Find("ScrollElite").GetComponent<UIProgressBar>().value =
            ((float)ScoreElite / (float)ScoreEliteRequired);

        transform.Find("ScrollElite").GetComponentInChildren<UILabel>().text = ScoreElite + "/" + ScoreEliteRequired;

        int nCount = ZespolRows.Count;


        // sprite

        if(Av != string.Empty)
        {
            // An empty Av leaves the AV object as earlier opens left it.
            Debug.Log("Try download: " + Av);
            Transform trAV = transform.Find("AV");
            // An AvatarImg is added only the first time Open runs with an avatar; later opens reuse it.
            if (trAV.GetComponent<AvatarImg>() == null) trAV.gameObject.AddComponent<AvatarImg>();
            AvatarImg scriptAV = trAV.GetComponent<AvatarImg>();
            
            scriptAV.SetUrl(Av);
        }

        // UIFlag
        UISprite uaFlag = transform.Find("Flag").GetComponent<UISprite>();

        // The flag changes only if the atlas holds a sprite with that name; otherwise the previous
        // sprite stays.
        if (uaFlag.atlas.GetSprite(Flaga) != null)
        {
            uaFlag.spriteName = Flaga;
        }

        // Poziom sets how many slots are built, not the member count. With Poziom 5 and 3 member
        // rows, slots 1 to 3 show members and 4 to 5 are empty, and members past Poziom get no
        // row.
        for (int i = 0; i < Poziom; i++)
        {
            int RowLp = i + 1;

            // UIRow
            var newChild = Instantiate(RowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            newChild.name = RowLp.ToString();
            newChild.transform.parent = uiGrid.transform;
            newChild.localScale = new Vector3(1,1,1);
            newChild.gameObject.SetActive(true);

            newChild.gameObject.layer = uiGrid.gameObject.layer;

            // These defaults describe an empty slot and are overwritten only when a member row
            // exists for this index.
            int uid = 0;
            string Nick = string.Empty;
            string Klub = string.Empty;
            string Pkt = string.Empty;
            string Status = string.Empty;
            bool OnLine = false;
            bool canEdit = false;
            bool canDel = false;
            bool Empty = true;

            if(ZespolRows.Count > i)
            {
                ArrayList RowUser = (ArrayList)ZespolRows[i];

                uid = (int)RowUser[0];
                Nick = (string)RowUser[1];
                Klub = (string)RowUser[2];
                // Pkt and Status go through ToString rather than a cast, and the Status text also
                // picks the sprite below, so 2 selects SojuszStatus2.
                Pkt = RowUser[3].ToString();
                Status = RowUser[4].ToString();
                OnLine = (bool)RowUser[5];
                canEdit = (bool)RowUser[6];
                canDel = (bool)RowUser[7];

                Empty = false;
            }

            newChild.Find("uid").GetComponent<UILabel>().text = uid.ToString();
            newChild.Find("Pos").GetComponent<UILabel>().text = RowLp.ToString() + ".";
            newChild.Find("Nick").GetComponent<UILabel>().text = Nick;
            newChild.Find("Klub").GetComponent<UILabel>().text = Klub;
            newChild.Find("Pkt").GetComponent<UILabel>().text = Pkt;

            newChild.Find("status").GetComponent<UILabel>().text = Status;
            newChild.Find("Status").GetComponent<UISprite>().spriteName = "SojuszStatus" + Status;
            newChild.Find("OnLine").GetComponent<UISprite>().spriteName = (OnLine) ? "OnLine_on" : "OnLine_off";


            // An empty slot hides its online marker and message button and clears the lowercase
            // status label.
            if (Empty)
            {
                newChild.Find("OnLine").gameObject.SetActive(false);
                newChild.Find("status").GetComponent<UILabel>().text = String.Empty;
                newChild.Find("BT_Msg").gameObject.SetActive(false);
            }


            Transform btEdit = newChild.Find("BT_Edit");
            btEdit.gameObject.SetActive(canEdit);

            Transform btDel = newChild.Find("BT_Del");
            btDel.gameObject.SetActive(canDel);

            Transform btAdd = newChild.Find("BT_Add");


            // BT_Add stays visible only on an empty slot and only when ZaproszenieWysylanie is
            // true.
            if (ZaproszenieWysylanie == false || Empty == false)
            {
                btAdd.gameObject.SetActive(false);
            }

        }

        // The prefab is hidden after cloning, and each clone was activated explicitly above.
        RowPrefab.gameObject.SetActive(false);
        isAfterUpdateData = true;
    }
    void Update()
    {
        // Runs AfterUpdateData once per Open, on the first Update after it, then clears the flag.
        if (isAfterUpdateData)
        {
            AfterUpdateData();
            isAfterUpdateData = false;
        }
    }

    public void AfterUpdateData()
    {
        UIGrid uiGrid = Grid.GetComponent<UIGrid>();
        // Reposition lays the new rows out in the grid, and ResetPosition then moves the scroll
        // view back to its start.
        uiGrid.Reposition();

        UIScrollView uiScrollView = Scroll.GetComponent<UIScrollView>();
        uiScrollView.ResetPosition();
    }


    public void SendTeamAddUser()
    {
        GUIWindowsCtrl.getInstance().OnClickWinTeam("AddUser");
    }

    public void BT_DelUser()
    {
        // The clicked button is UICamera.hoveredObject and its parent is taken as the row, so
        // these buttons must sit directly under the row object.
        Transform hoveredObject = UICamera.hoveredObject.transform;
        Transform row = hoveredObject.parent;

        string uid = row.transform.Find("uid").GetComponent<UILabel>().text;
        string nick = row.transform.Find("Nick").GetComponent<UILabel>().text;

        GUIWindowsCtrl.getInstance().OnClickWinTeamDelUser(uid, nick);
    }

    public void BT_EditUser()
    {
        Transform hoveredObject = UICamera.hoveredObject.transform;
        Transform row = hoveredObject.parent;

        string uid = row.transform.Find("uid").GetComponent<UILabel>().text;
        string nick = row.transform.Find("Nick").GetComponent<UILabel>().text;
        // The lowercase status label holds the numeric status, which winTeamEditUser converts to
        // an int and lowers by 1 to pick the popup item.
        string status = row.transform.Find("status").GetComponent<UILabel>().text;
        
        GUIWindowsCtrl.getInstance().OnClickWinTeamEditUser(uid, nick, status);
    }

    public void SendTeamZaproszenieAkceptuj()
    {
        GUIWindowsCtrl.getInstance().OnClickWinTeam("ZaproszenieAkceptuj");
    }
    public void SendTeamZaproszenieOdrzuc()
    {
        GUIWindowsCtrl.getInstance().OnClickWinTeam("ZaproszenieOdrzuc");
    }




    public void BT_ShowMsg()
    {
        Transform hoveredObject = UICamera.hoveredObject.transform;
        Transform row = hoveredObject.parent;

        string strUID = row.transform.Find("uid").GetComponent<UILabel>().text;
        // Convert.ToInt32 throws if the uid label text is not a number.
        int uid = Convert.ToInt32(strUID);


        GUIWindowsCtrl.getInstance().OnClickWinMailBox("Msg", new ArrayList() { uid });
    }
}
