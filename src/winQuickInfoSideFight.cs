/*
 * Shows a side fight notice with two texts and an opponent name. It keeps the world id, host and
 * port in labels under the BT_WorldEnter button. Clicking that button reads them back from the
 * hovered object, closes every window and connects through UC.ConnectW.
 */
using System;
using System.Collections;
using UnityEngine;

public class winQuickInfoSideFight : WIN {

    public override void Open(ArrayList Da) {
        ArrayList A = (ArrayList)Da[2];
        String txt1 = (String)A[0];

        ArrayList B = (ArrayList)A[1];

        String txt2 = (String)A[2];
        String n1 = (String)A[3];

        String WID = (String)B[0];
        String IP = (String)B[1];
        int PORT = (int)B[2];

        ST("Msg", txt1);
        ST("Msg2", txt2 + " vs " + n1);

        Transform TR = transform.Find("BT_WorldEnter");
        TR.Find("wid").GetComponent<UILabel>().text = WID;
        TR.Find("host").GetComponent<UILabel>().text = IP;
        TR.Find("port").GetComponent<UILabel>().text = PORT.ToString();
    }

    public void BT_WorldEnter() {
        Transform _t = UICamera.hoveredObject.transform;

        String wid = _t.Find("wid").GetComponent<UILabel>().text;
        String host = _t.Find("host").GetComponent<UILabel>().text;
        String port = _t.Find("port").GetComponent<UILabel>().text;
        // The port is parsed back from label text, and int.Parse throws if it is not numeric.
        int iPORT = int.Parse(port);

        // All windows are closed before the connection starts.
        GUIWC.CloseAllWindows();
        UC.ConnectW(host, iPORT, wid);

    }
}
