/*
 * Shows a player profile. Open reads four lists from Da[2] (user data, club, Sojusz and master
 * quests), fills the labels, points each AvatarImg at an image address built from the user, club
 * or Sojusz id, and adds one grid item per quest. The grid is repositioned on the next Update. UID
 * and SOJUSZ_ID are kept for the buttons, which open the mail window for this player or the Sojusz
 * window.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// windpw wyświetla profil gracza
/// 
/// </summary>
public class winUser : WIN
{
    public UILabel uiNick;
    public AvatarImg AV;
    public AvatarImg AVSpray;
    public AvatarImg AVSprayKrajowa;
    public AvatarImg AVSprayKlubowa;
    public AvatarImg AVKlub;
    public AvatarImg AVSojusz;
    public UILabel uiKlub;
    public UILabel uiSojusz;
    public UILabel uiElite;
    public UILabel uiExp;
    public UILabel uiAddDate;

    public UISprite uiSojuszStatus;

    private int UID;
    private int SOJUSZ_ID;

    // master questy
    public UIGrid MasterQuestGrid;
    public uiMasterQuestItemPrefab uiMasterQuestItemPrefab;



    protected bool isAfterUpdateData;

    public winUser() {}

    #region public method
    public override void Open(ArrayList Da)
    {
        uiMasterQuestItemPrefab.SetActive( false);

        CleanGrid(MasterQuestGrid);


        ArrayList ArrayID = (ArrayList)Da[2];

        ArrayList User = (ArrayList)ArrayID[0];
        ArrayList Klub = (ArrayList)ArrayID[1];
        ArrayList Sojusz = (ArrayList)ArrayID[2];
        ArrayList QuestArray = (ArrayList)ArrayID[3];

        int uid = (int)User[0];
        UID = uid;
        string nick = (string)User[1];
        int elite = (int)User[2];
        int exp = (int)User[3];
        string addDate = (string)User[4];

        uiElite.text = string.Empty+ elite;
        uiExp.text = string.Empty + exp + " LVL";
        uiAddDate.text = addDate;

        uiNick.text = nick;

        // full AV
        string AVUrl = "https://www.avatars.example/av/u/" + uid + ".jpg";
        // Each image kind uses its own path segment, with the id as the file name.
        AV.SetUrl(AVUrl);

        // AV spray
        string AVSpryUrl = "https://www.avatars.example/av/us/" + uid + ".jpg";
        AVSpray.SetUrl(AVSpryUrl);


        int KlubID = (int)Klub[0];
        string KlubName = (string)Klub[1];

        uiKlub.text = KlubName;


        string AVklubUrl = "https://www.avatars.example/av/k/" + KlubID + ".jpg";
        AVKlub.SetUrl(AVklubUrl);

        

        // These are the defaults for a player without Sojusz: an empty Sojusz list leaves id 0, an
        // empty name and the status sprite hidden.
        int SojuszID = 0;
        string SojuszName = string.Empty;
        uiSojuszStatus.gameObject.SetActive(false);
        if (Sojusz.Count > 0)
        {
            SojuszID = (int)Sojusz[0];
            SojuszName = (string)Sojusz[1];
            string SojuszTag = (string)Sojusz[2];
            int Status = (int)Sojusz[3];
            // NGUI colour tags draw |TAG| in red before the name, so tag ABC shows |ABC| in red.
            SojuszName = "[ff0000]|" + SojuszTag + "|[-] " + SojuszName;

            uiSojuszStatus.spriteName = "SojuszStatus" + Status;
            uiSojuszStatus.gameObject.SetActive(true);
        }
        SOJUSZ_ID = SojuszID;
        uiSojusz.text = SojuszName;


        string AVSojuszUrl = "https://www.avatars.example/av/s/" + SojuszID + ".jpg";
        // The Sojusz image is requested even when SojuszID is 0.
        AVSojusz.SetUrl(AVSojuszUrl);


        // AV spray
        string AVSpryKrajowa = "https://www.avatars.example/av/ufkr/" + uid + ".jpg";
        AVSprayKrajowa.SetUrl(AVSpryKrajowa);

        // AV spray
        string AVSpryKlubowa = "https://www.avatars.example/av/ufkl/" + uid + ".jpg";
        AVSprayKlubowa.SetUrl(AVSpryKlubowa);



        foreach (ArrayList Quest in QuestArray)
        {
            string QuestImg = (string)Quest[0];
            int QuestCount = (int)Quest[1];

            // Each quest gets its own grid item showing its image name and count.
            var GO = Add2Grid<uiMasterQuestItemPrefab>(MasterQuestGrid, this.uiMasterQuestItemPrefab);

            GO.Set(QuestImg, QuestCount);
        }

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
        MasterQuestGrid.Reposition();
    }


    public void BT_ShowSojusz()
    {
        // An id of 0 or less, as set for a player without Sojusz, opens nothing.
        if (SOJUSZ_ID <= 0) return;

        GUIWindowsCtrl.getInstance().OnClickWinSojusz("Show", new ArrayList() { SOJUSZ_ID });
    }

    public void BT_ShowMsg()
    {
        // UID is the profile's player from the last Open.
        GUIWindowsCtrl.getInstance().OnClickWinMailBox("Msg", new ArrayList() { UID });
    }
    #endregion

}
