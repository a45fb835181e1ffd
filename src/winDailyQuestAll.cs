/*
 * Shows the amount in the first entry of Da[2] as a money label with thousands separators.
 */
using UnityEngine;
using System.Collections;

public class winDailyQuestAll : WIN {


    public winDailyQuestAll()
    {

    }

    public override void Open(ArrayList Da)
    {

        ArrayList Questy = (ArrayList)Da[2];
        int kasa = (int)Questy[0];

        ST("Kasa", kasa.ToString("N0") + " {Kasa}");


    }

}
