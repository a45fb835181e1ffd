/*
 * Builds two lists from server data: one row per upgradable stat, each with +1 and +10 upgrade
 * buttons, and one row per timed bonus. Open rebuilds both grids and sets a flag so the next
 * Update lays them out. BT_UPGRADE recovers the stat key from the name of the hovered button, a
 * name that Open wrote. PKTS keeps its value between Open calls, so a change in the summed levels
 * can briefly show Block.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class winCechy : WIN
{
    public Transform Grid;
    public Transform RowPrefab;
    protected bool isAfterUpdateData;

    /// <summary>
    /// Sum of every row's Lvl from the previous Open. It stays 0 until the first Open has run.
    /// </summary>
    int PKTS;
    public Transform Block;
    /// <summary>
    /// Seconds left before Block is hidden again. Update counts it down only while it is positive.
    /// </summary>
    float TimeLeft=0f;

     // to scroll down bonus stat window with no patience
    public UIScrollView BonusStat_Scroll;
    public Transform BonusStat_Grid;
    public Transform BonusStat_RowPrefab;
    public winCechy()
    {

    }

    public override void Open(ArrayList Da)
    {
        CleanChildrens(Grid, true);
        CleanChildrens(BonusStat_Grid, true);

        RowPrefab.SetActive(false);
        BonusStat_RowPrefab.SetActive(false);

        string Message = (string)Da[2];
        long Cas = Convert.ToInt64(Da[3]);
        ArrayList DaOdp = (ArrayList)Da[4];
        ArrayList Bonuses = (ArrayList)Da[5];

        ST("Msg", Message);

        int Count = DaOdp.Count;
        int Pkty=0;

        for (int n = 0; n < Count; n++)
        {
            ArrayList Row = (ArrayList)DaOdp[n];

            Transform wiersz = Instantiate(RowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            wiersz.name = n.ToString();
            wiersz.transform.parent = Grid;
            wiersz.localScale = new Vector3(1f, 1f, 1f);
            wiersz.gameObject.SetActive(true);
            wiersz.gameObject.layer = Grid.gameObject.layer;

            string Key = (string)Row[0];
            // Row[1] is skipped. Levels and costs are cast straight to int and the flags to bool,
            // so the payload must carry exactly these types.
            int Lvl = (int)Row[2];
            int MaxLvl = (int)Row[3];
            bool Klik1 = (bool)Row[4];
            int Koszt = (int)Row[5];
            bool Klik2 = (bool)Row[6];
            int Koszt2 = (int)Row[7];

            STT(wiersz, "Nazwa", "{lng_"+Key+"}");
            STT(wiersz, "Lvl", Lvl.ToString());
            STT(wiersz, "Koszt", "+1 {Kasa} [b22222]" + Koszt.ToString("N0") + "[-]");
            STT(wiersz, "Koszt2", "+10 {Kasa} [b22222]" + Koszt2.ToString("N0") + "[-]");

            Pkty+=Lvl;

            Transform bt1 = wiersz.Find("btUpgrade");
            // Only clickable buttons get renamed. Disabled ones keep the prefab name.
            if (Klik1)
            {
                bt1.name = "btUpgrade" + Key;
            }
            else
            {
                bt1.GetComponent<UIButton>().enabled=false;
                // A disabled +1 button shows MAX only once the level has reached MaxLvl. Otherwise
                // its cost stays visible.
                if(Lvl>=MaxLvl)
                {
                    STT(wiersz,"Koszt","[b22222]MAX[-]");
                }
            }

            Transform bt2 = wiersz.Find("btUpgrade2");
            if (Klik2)
            {
                // The trailing "2" survives BT_UPGRADE's stripping, so the server gets the key
                // plus "2" for the +10 upgrade.
                bt2.name = "btUpgrade" + Key+"2";
            }
            else
            {
                bt2.GetComponent<UIButton>().enabled = false;
                // The check adds 10 to the level. With Lvl 95 and MaxLvl 100, 105 >= 100, so the
                // +10 cost shows MAX while +1 may still be available.
                if (Lvl+10>=MaxLvl)
                {
                    STT(wiersz,"Koszt2","[b22222]MAX[-]");
                }
            }
        }

        // Block shows only when a previous total exists and has changed. The first Open (PKTS 0)
        // or the same sum twice, such as 12 then 12, keeps it hidden; 12 then 13 shows it.
        bool IsShow = !(PKTS == 0 || PKTS == Pkty);
        if (Block)
        {
            Block.gameObject.SetActive(IsShow);
            if (IsShow) TimeLeft = 0.5f;  // czas ochrony przycisków po upgradzie
        }

        PKTS=Pkty;

       


        /// NAGROdY
        int CountB = Bonuses.Count; 
        for(int k=0;k<CountB;k++ )
        {
           ArrayList Row = (ArrayList)Bonuses[k];
           string Kategoria = (string)Row[0];
           string Cecha = (string)Row[1];
           string Wartosc = (string)Row[2];
           int Time = (int)Row[3]; //seconds
           string strDays = Time <= 0 ? string.Empty : Time.ToString();

           Transform wiersz = Instantiate(BonusStat_RowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
           wiersz.name = "BS_"+k.ToString();
           wiersz.transform.parent = BonusStat_Grid;
           wiersz.localScale = new Vector3(1f, 1f, 1f);
           wiersz.gameObject.SetActive(true);
           wiersz.gameObject.layer = BonusStat_Grid.gameObject.layer;
        
           STT(wiersz, "Kat", "{lng_BS_"+Kategoria+"}");
           STT(wiersz, "Cecha", "{lng_"+Cecha+"}");
           STT(wiersz, "Val", Wartosc);

           // A bonus row without a Time child shows no duration at all.
           Transform tTime = TransformExtension.FindChildByName(wiersz, "Time");
           if (tTime)
           {
               // Durations of zero or less hide the counter. Positive ones go to DayTimeCounter in
               // seconds, together with the localized singular and plural day words.
               if (Time > 0)
               {
                   DayTimeCounter dt=tTime.GetComponent<DayTimeCounter>();
                   dt.Day=(string) UC.LNG["Day"];
                   dt.Days=(string) UC.LNG["Days"];
                   dt.Set(Time);
               }
               else
               {
                   tTime.SetActive(false);
               }
           }
        }

        // Grid repositioning and the scroll reset are deferred to the next Update, which runs
        // after the new rows exist.
        isAfterUpdateData = true;
    }

    void Update()
    {

        if (isAfterUpdateData)
        {
            AfterUpdateData();
            isAfterUpdateData = false;
        }

        // Once TimeLeft reaches zero, Update only handles the deferred layout.
        if (TimeLeft<=0f) return;
        TimeLeft-= Time.deltaTime;

        if (TimeLeft<=0 && Block)
        {
            Block.gameObject.SetActive(false);
        }
    }


    public void AfterUpdateData()
    {
        UIGrid grid = Grid.GetComponent<UIGrid>();
        grid.Reposition();  

        BonusStat_Grid.GetComponent<UIGrid>().Reposition();
        BonusStat_Scroll.ResetPosition();
            
    }

    public void BT_UPGRADE()
    {
        // Relies on the hovered object at click time being the clicked button. Regex.Replace
        // removes every "btUpgrade", so "btUpgradeX" becomes "X" and "btUpgradeX2" becomes "X2",
        // and the result is sent as ["Cechy", key].
        string s = UICamera.hoveredObject.transform.name;
        string traitKey = Regex.Replace(s, "btUpgrade", string.Empty);

        ArrayList ar = new ArrayList();
        ar.Add("Cechy");
        ar.Add(traitKey);

        Send(ar, true);
    }  

}
