/*
 * Shows a summary of rewards. Open reads seven counts from Da[2] and writes each, formatted, into
 * the "Val" label of the matching grid child. Children whose count is zero are hidden, and the
 * grid is repositioned so hidden entries leave no gap.
 */
using UnityEngine;

public class winBag : WIN
{
    public UIGrid UIG;

    public override void Open(System.Collections.ArrayList Da)
    {                       
        // Layout: [0] premium cash days, [1] premium item days, [2] cash, [3] to [6] the four Dop
        // counts.
        System.Collections.ArrayList pkt = (System.Collections.ArrayList)Da[2];
        int PremiumKasa = (int)pkt[0]; 
        int PremiumPrzedmioty = (int)pkt[1];
        int Kasa = (int)pkt[2];
        int Dop1 = (int)pkt[3];
        int Dop2 = (int)pkt[4];
        int Dop3 = (int)pkt[5];
        int Dop4 = (int)pkt[6];

        // N0 adds group separators; the premium entries get a days suffix and the cash entry its
        // currency token.
        STT(UIG.transform.Find("PremiumKasa"), "Val", PremiumKasa.ToString("N0")+" {lng_Days}");
        STT(UIG.transform.Find("PremiumPD"), "Val", PremiumPrzedmioty.ToString("N0")+" {lng_Days}");
        STT(UIG.transform.Find("Kasa"), "Val", Kasa.ToString("N0")+" {Kasa}");
        STT(UIG.transform.Find("Dop1"), "Val", Dop1.ToString("N0"));
        STT(UIG.transform.Find("Dop2"), "Val", Dop2.ToString("N0"));
        STT(UIG.transform.Find("Dop3"), "Val", Dop3.ToString("N0"));
        STT(UIG.transform.Find("Dop4"), "Val", Dop4.ToString("N0"));

        UIG.transform.Find("PremiumKasa").gameObject.SetActive(PremiumKasa!=0);
        UIG.transform.Find("PremiumPD").gameObject.SetActive(PremiumPrzedmioty!=0);
        UIG.transform.Find("Kasa").gameObject.SetActive(Kasa!=0);
        UIG.transform.Find("Dop1").gameObject.SetActive(Dop1!=0);
        UIG.transform.Find("Dop2").gameObject.SetActive(Dop2!=0);
        UIG.transform.Find("Dop3").gameObject.SetActive(Dop3!=0);
        UIG.transform.Find("Dop4").gameObject.SetActive(Dop4!=0);
        UIG.repositionNow = true;
    }
}
