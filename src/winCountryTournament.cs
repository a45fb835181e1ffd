/*
 * Tournament lobby window. Open reads one payload from Da[2] and uses it to toggle the join button
 * and the registered marker, store the next world's address inside the enter button, start the
 * round countdown and list past tournaments. BT_WorldEnter reads that address back from the
 * hovered button's labels, closes all windows and connects. DayTimeCounterEnd calls
 * GUIWC.OnClickWinCountryTournamentOpen.
 */
using System;
using UnityEngine;
using System.Collections;

public class winCountryTournament : WIN
{
       public Transform Grid;
       public Transform ItemPrefab;
       protected bool isAfterUpdateData;
   
       public winCountryTournament()
       {
   
       }
   
       public override void Open(ArrayList Da)
       {
           ArrayList A = (ArrayList)Da[2];
           string status = (string)A[0];
           int TorIDStatus = (int)A[1];
           ArrayList NextTorInfo = (ArrayList)A[2];
           int timeLeft = (int)A[3];
           int playersCount = (int)A[4];
           ArrayList tournamentsArchive = (ArrayList)A[5];
   
           // TorIDStatus 1 shows btAdd and 2 shows Added. Any other value hides both.
           bool boolAdd2Tournament = TorIDStatus == 1;
           winGO.transform.Find("btAdd").gameObject.SetActive(boolAdd2Tournament);
   
           bool boolRegisteredForTorInfo = TorIDStatus == 2;
           winGO.transform.Find("Added").gameObject.SetActive(boolRegisteredForTorInfo);
   
           string wid = (string)NextTorInfo[0];
           string host = (string)NextTorInfo[1];
           int port = (int)NextTorInfo[2];
           // Enter is shown only when both the world id and the host are non-empty. Its wid, host
           // and port labels are filled either way, and BT_WorldEnter reads them back.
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
               string country = (string)rowTournament[1];
               // Country is read, but each row displays only the world name and the date.
               string wldName = (string)rowTournament[2];
   
               Transform t1 = Add2Grid(Grid, ItemPrefab);
   
               STT(t1, "Name", wldName);
               STT(t1, "Date", dateStarted);
           }
   
           // Repositioning waits for the next Update so the grid lays out the rows just added.
           isAfterUpdateData = true;
           // The template row is hidden only after the archive rows have been cloned from it.
           ItemPrefab.gameObject.SetActive(false);
       }
   
       void Update()
       {
           if (isAfterUpdateData)
           {
               AfterUpdateData();
               isAfterUpdateData = false;
           }
       }
   
       public void DayTimeCounterEnd()
       {
           GUIWC.OnClickWinCountryTournamentOpen();
       }
   
       public void AfterUpdateData()
       {
           UIGrid grid = Grid.GetComponent<UIGrid>();
           grid.Reposition();
       }

    public void BT_ADD()
    {
        GUIWC.OnClickWinCountryTournament("Add");
    }

    public void BT_WorldEnter()
    {
        Transform hover = UICamera.hoveredObject.transform;

        string strWID = hover.Find("wid").GetComponent<UILabel>().text;
        string strHost = hover.Find("host").GetComponent<UILabel>().text;
        string strPort = hover.Find("port").GetComponent<UILabel>().text;
        
        // Int32.Parse throws on non-numeric text. The label holds the int that Open wrote.
        int iPort = Int32.Parse(strPort);

        GUIWC.CloseAllWindows();
        UC.ConnectW(strHost,iPort,strWID);
    }
 
}
