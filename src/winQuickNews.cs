/*
 * Sets the message label to the first string of the third data element.
 */
using System;
using System.Collections;
using UnityEngine;

public class winQuickNews : WIN {
    public UILabel uilMsg;

    public override void Open(ArrayList Da) {
        ArrayList A = (ArrayList)Da[2];
        String msg = (String)A[0];

        uilMsg.text = msg;
    }

}
