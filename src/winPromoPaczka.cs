/*
 * Shows a promotional package offer: a message, an end text, the current and old price, and up to
 * seven reward rows in the grid. A row whose amount is 0 is hidden. The package ID is kept in a
 * label under the buy button, and BT_BUY reads it back from the hovered button to send a
 * "PromoPaczka" purchase request.
 */
using System;
using System.Collections;
using UnityEngine;

public class winPromoPaczka : WIN {

    public UIGrid UIG;

    public override void Open(ArrayList Da) {
        ArrayList A = (ArrayList)Da[2];
        String msg = (String)A[0];
        int IDPack = (int)A[1];
        String naz = (String)A[2];
        String stop = (String)A[3];
        int cp = (int)A[4];
        int cps = (int)A[5];
        int P1 = (int)A[6];
        int P2 = (int)A[7];
        int P3 = (int)A[8];
        int P4 = (int)A[9];
        int P5 = (int)A[10];
        int P6 = (int)A[11];
        int P7 = (int)A[12];

        ST("Msg", msg);
        ST("Stop", stop);
        ST("Cena", cp.ToString("N0") + " {Tokeny}");
        ST("CenaOld", cps.ToString("N0") + " {Tokeny}");

        // Reward rows are looked up by child name under the grid, one fixed name per amount P1 to
        // P7.
        STT(UIG.transform.Find("PremiumKasa"), "Val", P1.ToString("N0") + " {lng_Days}");
        STT(UIG.transform.Find("PremiumPD"), "Val", P2.ToString("N0") + " {lng_Days}");
        STT(UIG.transform.Find("Kasa"), "Val", P3.ToString("N0") + " {Kasa}");
        STT(UIG.transform.Find("Dop1"), "Val", P4.ToString("N0"));
        STT(UIG.transform.Find("Dop2"), "Val", P5.ToString("N0"));
        STT(UIG.transform.Find("Dop3"), "Val", P6.ToString("N0"));
        STT(UIG.transform.Find("Dop4"), "Val", P7.ToString("N0"));

        // Hiding zero rows and then setting repositionNow lets the grid close the gaps they leave.
        UIG.transform.Find("PremiumKasa").gameObject.SetActive(P1 != 0);
        UIG.transform.Find("PremiumPD").gameObject.SetActive(P2 != 0);
        UIG.transform.Find("Kasa").gameObject.SetActive(P3 != 0);
        UIG.transform.Find("Dop1").gameObject.SetActive(P4 != 0);
        UIG.transform.Find("Dop2").gameObject.SetActive(P5 != 0);
        UIG.transform.Find("Dop3").gameObject.SetActive(P6 != 0);
        UIG.transform.Find("Dop4").gameObject.SetActive(P7 != 0);

        // The ID is kept in label text so that the button handler can read it back without a
        // field.
        transform.Find("btBuy").Find("idp").GetComponent<UILabel>().text = IDPack.ToString();

        UIG.repositionNow = true;
    }

    public void BT_BUY() {
        // Reads from the hovered object, so it must be triggered from btBuy itself; int.Parse
        // throws if the label is not numeric.
        Transform _t = UICamera.hoveredObject.transform;
        String id = _t.Find("idp").GetComponent<UILabel>().text;
        int idp = int.Parse(id);
        ArrayList Da = new ArrayList();
        Da.Add("PromoPaczka");
        Da.Add(idp);
        Da.Add("BUY");
        Send(Da);
    }
}
