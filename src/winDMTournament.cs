/*
 * Tournament lobby window that shows a map image for each past tournament. Open takes one payload
 * from Da[2]. It toggles btAdd and Added by status, stores the next world's id, host and port in
 * labels inside btEnter, starts the countdown and fills the archive grid. BT_WorldEnter reads
 * those labels back from the hovered button to connect, and DayTimeCounterEnd calls
 * GUIWC.OnClickWinDMTournamentOpen.
 */
using System;
using UnityEngine;
using System.Collections;

public class winDMTournament : WIN
{
    public Transform Grid;
    public Transform ItemPrefab;
    protected bool isAfterUpdateData;

    public winDMTournament()
    {

    }

    public override void Open(ArrayList Da)
    {
        // The template is hidden before any rows are cloned from it.
        ItemPrefab.SetActive(false);

        ArrayList A = (ArrayList)Da[2];
        string status = (string)A[0];
        int TorIDStatus = (int)A[1]; 
        ArrayList NextTorInfo = (ArrayList)A[2];
        int timeLeft = (int)A[3];
        int playersCount = (int)A[4];
        ArrayList tournamentsArchive = (ArrayList)A[5];

        // Status 1 shows the join button and 2 shows the registered marker. Other values hide
        // both.
        bool boolAdd2Tournament = TorIDStatus == 1;
        winGO.transform.Find("btAdd").gameObject.SetActive(boolAdd2Tournament);

        bool boolRegisteredForTorInfo = TorIDStatus == 2;
        winGO.transform.Find("Added").gameObject.SetActive(boolRegisteredForTorInfo);

        string wid = (string)NextTorInfo[0];
        string host = (string)NextTorInfo[1];
        int port = (int)NextTorInfo[2];
        // Enter appears only when both wid and host are non-empty.
        bool boolShowBtEnter = (wid != string.Empty && host != string.Empty);
        winGO.transform.Find("btEnter").gameObject.SetActive(boolShowBtEnter);
        winGO.transform.Find("btEnter").Find("wid").GetComponent<UILabel>().text = wid;
        winGO.transform.Find("btEnter").Find("host").GetComponent<UILabel>().text = host;
        winGO.transform.Find("btEnter").Find("port").GetComponent<UILabel>().text = port.ToString();

        winGO.transform.Find("TimeToNextRound").GetComponent<DayTimeCounter>().Set(timeLeft);

        CleanGrid(Grid);

        int tournamentsCount = tournamentsArchive.Count;
        for (int n = 0; n < tournamentsCount; n++)
        {
            ArrayList rowTournament = (ArrayList) tournamentsArchive[n];
            string dateStarted = (string)rowTournament[0];
            string mapName = (string)rowTournament[1];
            string wldName = (string)rowTournament[2];

            Transform t1 = Add2Grid(Grid, ItemPrefab);

            STT(t1, "Name", wldName);
            STT(t1, "Date", dateStarted);
            // The sprite name is "Map_" plus the row's map name, so the atlas needs a sprite with
            // that exact name.
            SetSprite(t1, "Img", "Map_" + mapName);
        }

        // Layout is deferred to the next Update, once the new rows exist.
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
        UIGrid grid = Grid.GetComponent<UIGrid>();
        grid.Reposition();
    }

    public void BT_ADD()
    {
        GUIWC.OnClickWinDMTournament("Add");
    }

    public void BT_WorldEnter()
    {
        // Expects the hovered object to be btEnter, whose wid, host and port children were filled
        // by Open.
        Transform hover = UICamera.hoveredObject.transform;

        string strWID = hover.Find("wid").GetComponent<UILabel>().text;
        string strHost = hover.Find("host").GetComponent<UILabel>().text;
        string strPort = hover.Find("port").GetComponent<UILabel>().text;
        
        // Throws on non-numeric text. Open wrote an int here, so the round trip parses.
        int iPort = Int32.Parse(strPort);

        GUIWC.CloseAllWindows();
        UC.ConnectW(strHost,iPort,strWID);
    }


    public void DayTimeCounterEnd()
    {
        GUIWC.OnClickWinDMTournamentOpen();
    }
}
