/*
 * Shows one daily challenge from Da[2]: progress, reward and done counts as colored labels, a
 * localized description built from the Counter string, a matching image, and an accept button that
 * is hidden once Accept is true. BT sends ["DailyChallenge", action], where the action comes from
 * the hovered button's name.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class winDailyChallenge : WIN
{
    protected bool isAfterUpdateData;

    public winDailyChallenge()
    {

    }

    public override void Open(ArrayList Da)
    {
        ArrayList ar = (ArrayList)Da[2];
        int Need = (int)ar[0];
        int MaxNeed = (int)ar[1];
        int NextNeed = (int)ar[2];
        string Counter = (string)ar[3];
        int Made = (int)ar[4];
        int ReaminToMake = (int)ar[5];
        int Reward = (int)ar[6];
        bool Accept = (bool)ar[7];

        transform.Find("Zadanie").GetComponent<UILabel>().text = "{lng_Challenge}:  [4682B4]" + Need + " / " + MaxNeed + "[-]";
        transform.Find("Nagroda").GetComponent<UILabel>().text = "{lng_Reward}: [CC3C3C]" + Reward.ToString("N0") + "[-] {Kasa}";
        transform.Find("Wykonano").GetComponent<UILabel>().text = "{lng_Done}: [50B069]" + ReaminToMake + " / " + Made + "[-]";

        char[] delimiterChars = { '_' };
        // Counter is split on '_'. For a "Kill" counter, text[1] names the attack and text[2] the
        // target, so "Kill_A_B" yields DC_Attack_A, DC_Target_B and {AtakA}.
        string[] text = Counter.Split(delimiterChars);
        string desc = string.Empty;
        if (text[0] == "Kill")
        {
            desc = TranslateIT("DC_Kill");
            desc = desc.Replace("{Val}", "[50B069]" + Made.ToString() + "[-]");
            desc = desc.Replace("{Target}", TranslateIT("DC_Target_" + text[2]));
            desc = desc.Replace("{Attack}", TranslateIT("DC_Attack_" + text[1]));
            desc = desc.Replace("{AttackImg}", "{Atak" + text[1] + "}");
        }
        // Any prefix other than Kill leaves the description empty.
        ST("Opis", desc);
        // text[2] is read whatever the prefix, so Counter must have at least three '_' parts.
        transform.Find("Img").GetComponent<UISprite>().spriteName = "DC_" + text[2];

        if (Accept == true)   // zadanie zostało wykonane?
        {
            transform.Find("btAccept").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("btAccept").gameObject.SetActive(true);
        }
    }

    public void BT()
    {
        string s = UICamera.hoveredObject.transform.name;
        // Every "bt" is removed, so "btAccept" becomes "Accept".
        string action = Regex.Replace(s, "bt", string.Empty);

        ArrayList ar = new ArrayList();
        ar.Add("DailyChallenge");
        ar.Add(action);

        Send(ar, true);
    }
}
