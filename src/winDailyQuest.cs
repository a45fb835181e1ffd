/*
 * Shows one daily quest category from Da[2] with up to eight reward thresholds from Da[4], and
 * places the current score Da[3] on a progress bar. The bar moves one eighth per threshold reached
 * and interpolates within the current step. BT_KAT sends the category taken from the hovered
 * button's name.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class winDailyQuest : WIN
{
 
    protected bool isAfterUpdateData;
    protected string MENU = string.Empty;


    public winDailyQuest()
    {

    }

    public override void Open(ArrayList Da)
    {

        ArrayList Questy = (ArrayList)Da[2];
        int SO = (int)Da[3];
        ArrayList NAG = (ArrayList)Da[4];

        MENU = (string)Questy[0];
        string menud = (string)Questy[1];

        //set tem img
        UISprite sprite = transform.Find("BIG").GetComponent<UISprite>();
        sprite.spriteName = "DQ_" + MENU;

        //set desc
        transform.Find("Desc").GetComponent<UILabel>().text = "{lng_DQ_" + MENU + "}";


        //ustal kwoty
        int SI = 0; // index of highest reward reached

        int n = NAG.Count; //max 8
        for (int i = 0; i < n; i++)
        {
            ArrayList z = (ArrayList)NAG[i];

            int val = (int)z[0];
            int kasa = (int)z[1];

            // Each threshold i fills the marker Podzialka(i+1), so the window needs one marker
            // object per reward entry.
            Transform div = transform.Find("Podzialka" + (i + 1));
            UILabel label1 = div.Find("val").GetComponent<UILabel>();
            UILabel label2 = div.Find("kasa").GetComponent<UILabel>();

            label1.text = val.ToString();
            label2.text = kasa.ToString("N0") + " {Kasa}";

            if (SO >= val)
            {
                SI += 1;
            }
        }

        //slider
        float value = (float)SI * 0.125f;

        // Adds the share of the gap from the last reached threshold (or 0) to the next one.
        // Thresholds 10 and 20 with SO 15 give 0.125 + 5/10*0.125 = 0.1875. When every threshold
        // is reached, the value stays at SI*0.125.
        if (SI < n)
        {
            int last_reward = 0;
            ArrayList last = null;
            ArrayList next = null;
            if (SI > 0)
            {
                last = (ArrayList)NAG[SI - 1];
            }

            if (SI < n)
            {
                next = (ArrayList)NAG[SI];
            }

            if (SI > 0)
            {
                last_reward = (int)last[0];
            }

            // Below the last threshold, so next holds the one to come.
            int next_reward = (next != null) ? (int)next[0] : (int)last[0];

            try
            {
                value += ((float)SO - (float)last_reward) / ((float)next_reward - (float)last_reward) * 0.125f;
            }
            catch { }

        }

        //set bar
        var f = transform.Find("Progress").GetComponent<UISlider>();
        f.value = value;

        //set val
        UILabel label = transform.Find("Progress").Find("val").GetComponent<UILabel>();
        label.text = SO.ToString();
    }


    public void BT_KAT()
    {
        string s = UICamera.hoveredObject.transform.name;
        // Every "bt" is removed from the name, and ["DailyQuest", category] is sent.
        string kat = Regex.Replace(s, "bt", string.Empty);

        ArrayList ar = new ArrayList();
        ar.Add("DailyQuest");
        ar.Add(kat);

        Send(ar, true);
    }

}
