/*
 * Shows the referral link and a "token / tokenmax {Tokeny}" count; BT_COPY_URL copies the link
 * label's text to the clipboard through NGUITools.clipboard.
 */
using System;
using System.Collections;
using UnityEngine;

public class winPromoRef : WIN {

    public override void Open(ArrayList Da) {
        ArrayList A = (ArrayList)Da[2];
        String lnk = (String)A[0];
        int token = (int)A[1];
        int tokenmax = (int)A[2];

        ST("Tokens", token.ToString() + " / " + tokenmax.ToString() + " {Tokeny}");

        winGO.transform.Find("RefLink").GetComponent<UILabel>().text = lnk;
    }

    public void BT_COPY_URL() {
        NGUITools.clipboard = winGO.transform.Find("RefLink").GetComponent<UILabel>().text;
    }
}
