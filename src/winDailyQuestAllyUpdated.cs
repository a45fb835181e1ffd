/*
 * Shows the amount from Da[2][1] as money and sets the Img sprite to "DQ_" plus the quest key from
 * Da[2][0].
 */
using UnityEngine;
using System.Collections;

public class winDailyQuestAllyUpdated : WIN
{

    public winDailyQuestAllyUpdated()
    {

    }

    public override void Open(ArrayList Da)
    {
        ArrayList ar = (ArrayList)Da[2];
        string QuestKey = (string)ar[0];
        int kasa = (int)ar[1];
        ST("Kasa", kasa.ToString("N0") + " {Kasa}");

        //set img
        transform.Find("Img").GetComponent<UISprite>().spriteName = "DQ_" + QuestKey;
    }

}
