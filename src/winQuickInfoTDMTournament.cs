/*
 * Window whose Open override reads no data and changes nothing.
 */
using System.Collections;
using UnityEngine;

public class winQuickInfoTDMTournament : WIN {

    public override void Open(ArrayList Da) {

    }
}
