/*
 * Quick event window with a list of point thresholds and a progress bar. Open reads the menu name,
 * time left, the player's points p and one row per threshold with its reward. Each row shows a
 * passive item, an avatar or an amount label. The slider then gets 1/8 for each threshold reached,
 * plus the fraction of the way to the next one.
 */
using System;
using System.Collections;
using UnityEngine;

public class winQuickEvents : WIN {
    public Transform Container;
    public Transform PodzialkaPrefab;

    protected bool isAfterUpdateData = false;

    protected String MENU = String.Empty;

    public override void Open(ArrayList Da) {
        PodzialkaPrefab.SetActive(false);
        CleanChildrens(Container, true);

        ArrayList A = (ArrayList)Da[2];
        int p = (int)Da[3];
        ArrayList B = (ArrayList)Da[4];

        MENU = (String)A[0];
        String caption = (String)A[1];
        int tLeft = (int)A[2];

        UnityEngine.Debug.Log("tLeft " + tLeft);

        transform.Find("Time").GetComponent<DayTimeCounter>().Set(tLeft);

        UISprite big = transform.Find("BIG").GetComponent<UISprite>();

        big.spriteName = "QE_" + MENU;

        UILabel desc = transform.Find("Desc").GetComponent<UILabel>();
        desc.text = "{lng_QE_" + MENU + "}";

        // numOK counts the thresholds that p reaches; the progress step below treats B as ordered
        // by threshold, taking B[numOK-1] and B[numOK] as neighbours.
        int numOK = 0;
        int L = B.Count;

        for (int i = 0; i < L; i++) {
            ArrayList C = (ArrayList)B[i];
            int m = (int)C[0];
            String n = (String)C[1];

            Transform Podz = this.AddChild(Container, PodzialkaPrefab);
            UILabel Val = Podz.Find("Val").GetComponent<UILabel>();
            UILabel Kasa = Podz.Find("Kasa").GetComponent<UILabel>();
            Val.text = m.ToString("N0");

            uiPassiveItem PassiveItem = Podz.Find("PassiveItem").GetComponent<uiPassiveItem>();
            Transform t_Avatar = Podz.Find("Avatar");
            UITexture Avatar = t_Avatar.GetComponent<UITexture>();

            // All three reward displays are hidden first, so that only the matching branch below
            // turns one on.
            Kasa.SetActive(false);
            PassiveItem.SetActive(false);
            t_Avatar.SetActive(false);

            if (n == "PassiveItem") {
                int itemAssignedId = (int)C[2];
                ItemRarity rarity = (ItemRarity)((int)C[3]);
                PassiveItem.Set(rarity, itemAssignedId, 0);
                PassiveItem.SetActive(true);
            } else if (n == "Item") {
                String itemKind = (String)C[2];
                String itemId = (String)C[3];
                if (itemKind == "Avatar") {

                    String avatar_name = "Avatar" + itemId;
                    Texture2D Avt = AssetsCtrl.get<Texture2D>("avatar", avatar_name);
                    if (Avt != null && Avatar!=null) {
                        Avatar.mainTexture = Avt;
                    }
                    t_Avatar.SetActive();
                } else {
                    // Other item kinds show a token built from kind and id, e.g. kind "A" and id
                    // "7" give "{A7}".
                    Kasa.text = "{" + itemKind + itemId + "}";
                    Kasa.SetActive();
                }
            } else {
                Int32 amount = (Int32)C[2];
                Kasa.text = amount.ToString("N0") + " {" + n + "}";
                Kasa.SetActive();
            }

            if (p >= m) { numOK++; }
        }
        // Each reached threshold fills 1/8, so eight fill the bar. With thresholds 100, 200 and
        // 300 and p=250: numOK=2 gives 0.25; L1=200 and L2=300 add 0.5*0.125 = 0.0625, giving
        // 0.3125.
        float progres = numOK * 0.125f;
        if (progres < 1.0f) {
            int L1 = 0;
            ArrayList C1 = null;
            ArrayList C2 = null;
            if (numOK > 0) {
                C1 = (ArrayList)B[numOK - 1];
            }
            if (numOK < L) {
                C2 = (ArrayList)B[numOK];
            }

            if (numOK > 0) {
                L1 = (int)C1[0];
            }

            // L1 stays 0 when no threshold is reached, so the first segment runs from 0. When
            // every threshold is reached, C2 is null and the last threshold stands in as the upper
            // bound.
            int L2 = C2!=null ? (int)C2[0]: (int)C1[0];
            try {
                progres += (((float)p - (float)L1) / ((float)L2 - (float)L1)) * 0.125f;
            } catch {
                // nic sie nie stalo
            }
        }

        transform.Find("Progress").GetComponent<UISlider>().value = progres;
        // The label shows the raw points, not the fraction.
        transform.Find("Progress").Find("val").GetComponent<UILabel>().text = p.ToString();
    }
}
