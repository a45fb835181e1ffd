/*
 * Fills a reward message window from a five-value row by running one template pass for the
 * "MainText" label and then the same pass for the "Text" label. Each template is looked up in
 * UC.LNG under a key built from the message type. Each pass first keeps or drops the optional
 * {ifv3}...{_ifv3} block, then substitutes the {s1}, {v1}, {v2} and {v3} placeholders.
 */
using System;
using System.Collections;
using UnityEngine;

public class winNagrody : WIN {

    public override void Open(ArrayList Da) {
        ArrayList A = (ArrayList)Da[2];
        String msgType = (String)A[0];
        String szsName = (String)A[1];
        int i_Name = (int)A[2];
        int i_Type = (int)A[3];
        int i_Val = (int)A[4];
        String bt = (String)UC.LNG["Nagrody" + msgType + "MainText"];

        String vif = Wytnij(bt, "{ifv3}", "{_ifv3}");
        String vifr = vif.Replace("{ifv3}", String.Empty).Replace("{_ifv3}", String.Empty);
        // When i_Val is 0 the whole block, markers and inner text, is removed; otherwise only the
        // two markers go and the inner text stays. For example "Got {ifv3}{v3} pts{_ifv3}" with 0
        // becomes "Got ".
        if (i_Val == 0) {
            vifr = String.Empty;
        }
        // vif is empty when the template has no block, and String.Replace rejects an empty old
        // value, so the replacement is skipped.
        if (vif.Length > 0) {
            bt = bt.Replace(vif, vifr);
        }

        bt = bt.Replace("{s1}", szsName.ToString());
        bt = bt.Replace("{v1}", i_Name.ToString());
        // "N0" gives group separators and no decimals in the current culture, e.g. 12345 becomes
        // "12,345" under en-US.
        bt = bt.Replace("{v2}", i_Type.ToString("N0"));
        bt = bt.Replace("{v3}", i_Val.ToString("N0"));
        transform.Find("MainText").GetComponent<UILabel>().text = bt;

        bt = (String)UC.LNG["Nagrody" + msgType + "Text"];

        vif = Wytnij(bt, "{ifv3}", "{_ifv3}");
        vifr = vif.Replace("{ifv3}", String.Empty).Replace("{_ifv3}", String.Empty);
        if (i_Val == 0) {
            vifr = String.Empty;
        }
        if (vif.Length > 0) {
            bt = bt.Replace(vif, vifr);
        }

        bt = bt.Replace("{s1}", szsName.ToString());
        bt = bt.Replace("{v1}", i_Name.ToString());
        bt = bt.Replace("{v2}", i_Type.ToString("N0"));
        bt = bt.Replace("{v3}", i_Val.ToString("N0"));
        transform.Find("Text").GetComponent<UILabel>().text = bt;
    }

    /// <summary>
    /// Returns the span from the first `from` to the end of the last `to`, markers included, or an
    /// empty string if either marker is missing; with several blocks the span covers all of them.
    /// </summary>
    private String Wytnij(String S, String from, string to) {
        int fi = S.IndexOf(from);
        int li = S.LastIndexOf(to);
        if (fi < 0 || li < 0) {
            return String.Empty;
        }
        return S.Substring(fi, li - fi + to.Length);
    }

}
