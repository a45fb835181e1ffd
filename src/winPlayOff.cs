/*
 * Builds a play-off bracket view. Open clears earlier generated nodes and registers the prebuilt
 * nodes under FINALS by object name. It then generates a header and a column of team slots on each
 * side for rounds of 16, 8 and 4 slots. Header texts come from the first data list, and team
 * names, scores and IDs from the second, matched by node name. BT_ShowTeam opens the team window
 * for the hovered slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class winPlayOff : WIN {
    public UIWidget Container;
    public PlayOffHead PrefabHead;
    public PlayOffItem Prefab;
    public Transform FINALS;

    public int ItemWidth = 80;
    public int ItemSpace = 30;
    /// <summary>
    /// Both dictionaries are keyed by GameObject name, such as "H_R_1" or "L_0_3". Generated and
    /// FINALS nodes share them, so a duplicate name makes Dictionary.Add throw.
    /// </summary>
    Dictionary<String, PlayOffHead> ITEMS_HEAD = new Dictionary<String, PlayOffHead>();
    Dictionary<String, PlayOffItem> ITEMS = new Dictionary<String, PlayOffItem>();
    public override void Open(ArrayList D) {
        if (Prefab) { Prefab.SetActive(false); }
        if (PrefabHead) { PrefabHead.SetActive(false); }
        Container.transform.DestroyChilds(Prefab.transform, PrefabHead.transform, FINALS);

        // New dictionaries keep entries from a previous Open from colliding with the regenerated
        // names.
        ITEMS_HEAD = new Dictionary<String, PlayOffHead>();
        ITEMS = new Dictionary<String, PlayOffItem>();

        PlayOffHead[] PH = FINALS.GetComponentsInChildren<PlayOffHead>();
        foreach (PlayOffHead ph in PH) {
            ITEMS_HEAD.Add(ph.name, ph);
        }
        PlayOffItem[] POI = FINALS.gameObject.GetComponentsInChildren<PlayOffItem>();
        foreach (PlayOffItem poi in POI) {
            ITEMS.Add(poi.name, poi);
            // An empty Team and Pkt -1 mark a slot with no data yet; matching data rows overwrite
            // them below.
            poi.Team = String.Empty;
            poi.Pkt = -1;
        }

        // The loop runs for num 16 at k=0, 8 at k=1 and 4 at k=2; num 2 ends it, so no generated
        // column has fewer than 4 slots.
        int num = 16;
        int k = 0;
        while (num >= 3) {
            DrawLeftRight(true, k, num);
            DrawLeftRight(false, k, num);
            num = num / 2;
            k++;
        }

        ArrayList Godziny = (ArrayList)D[2];
        UnityEngine.Debug.Log("Godziny Count: " + Godziny.Count);
        for (int ig = 0; ig < Godziny.Count; ig++) {
            ArrayList gRB = (ArrayList)Godziny[ig];
            String gName = (String)gRB[0];
            String gGodzina = (String)gRB[1];
            // Rows whose name has no registered header are skipped.
            if (ITEMS_HEAD.ContainsKey(gName)) {
                PlayOffHead poi = ITEMS_HEAD[gName];
                poi.Text = gGodzina;
            }
        }

        ArrayList Dane = (ArrayList)D[3];
        UnityEngine.Debug.Log("DATA Count: " + Dane.Count);
        for (int i = 0; i < Dane.Count; i++) {
            ArrayList RB = (ArrayList)Dane[i];
            String Name = (String)RB[0];
            int TeamId = (int)RB[1];
            String Team = (String)RB[2];
            int Pkt = (int)RB[3];
            int Multi = (int)RB[4];

            if (ITEMS.ContainsKey(Name)) {
                PlayOffItem poi = ITEMS[Name];
                poi.Team = Team;
                poi.Pkt = Pkt;
                poi.TeamID = TeamId;
                // Multi of -1 marks the slot as lost through Lose(); no other value of Multi is
                // read.
                if (Multi == -1) {
                    poi.Lose();
                }
            }
        }
    }


    void Draw(Vector3 pos, String id) {
        GameObject go = NGUITools.AddChild(Container.gameObject, Prefab.gameObject);
        Transform t = go.transform;
        t.name = id;
        t.localPosition = pos;
        t.SetActive();
        PlayOffItem poi = t.GetComponent<PlayOffItem>();
        poi.Team = String.Empty;
        poi.Pkt = -1;
        ITEMS.Add(id, poi);
    }
    void DrawHead(Vector3 pos, String id) {
        GameObject go = NGUITools.AddChild(Container.gameObject, PrefabHead.gameObject);
        Transform t = go.transform;
        t.name = id;
        t.localPosition = pos;
        t.SetActive();
        PlayOffHead poi = t.GetComponent<PlayOffHead>();
        poi.Text = String.Empty;
        ITEMS_HEAD.Add(id, poi);
    }

    /// <summary>
    /// x starts at the container edge and moves inward by k columns of ItemWidth+ItemSpace, then
    /// half an item to centre it. With width 1000 and the defaults, k=1 gives -500+110+40 = -350 on
    /// the left and 350 on the right. The header sits 30 units below the top edge.
    /// </summary>
    void DrawLeftRight(bool isLeft, int k, int num) {
        float px = 0;
        int iw = ItemWidth + ItemSpace;
        if (isLeft) {
            px = -Container.width / 2 + k * (iw) + ItemWidth / 2;
        } else {
            px = Container.width / 2 - k * (iw) - ItemWidth / 2;
        }
        String w = isLeft ? "L" : "R";
        float py = Container.height / 2;
        py += -30;
        String idh = "H_" + w + "_" + k;
        Vector3 posh = new Vector3(px, py, 0);
        DrawHead(posh, idh);
        // Slots are numbered from 1, giving ids such as "L_1_2".
        for (int i = 1; i <= num; i++) {
            float y = getY(k, i);
            String id = w + "_" + k + "_" + i;
            Vector3 pos = new Vector3(px, y, 0);
            Draw(pos, id);
        }
    }

    /// <summary>
    /// In the first column slots start 80 below the top, step 20 apart and get 15 more after each
    /// pair. With height 600: nr 1 is 220, nr 2 is 200, nr 3 is 220-40-15 = 165 and nr 4 is 145. In
    /// later columns, slot nr sits midway between slots 2nr-1 and 2nr of the previous column, so
    /// k=1 nr=1 is 210; the recursion goes k levels deep.
    /// </summary>
    float getY(int k, int nr) {
        float sy = Container.height / 2;
        sy += -80;
        if (k == 0) {
            sy -= (nr - 1) * 20;
            sy -= Mathf.FloorToInt((nr - 1) / 2) * 15;
        } else {
            int pnr = nr * 2 - 1;
            float bottom = getY(k - 1, pnr);
            float top = getY(k - 1, pnr + 1);
            return top - ((top - bottom) / 2);
        }
        return sy;
    }


    /// <summary>
    /// The slot is taken from UICamera.hoveredObject, so this must be triggered from a PlayOffItem.
    /// Its TeamID goes to the window controller with the "Show" action.
    /// </summary>
    public void BT_ShowTeam() {
        Transform _t = UICamera.hoveredObject.transform;
        PlayOffItem poi = _t.GetComponent<PlayOffItem>();
        UnityEngine.Debug.Log("tid: " + poi.TeamID);
        GUIWindowsCtrl GUIWC = GUIWindowsCtrl.getInstance();
        String action = "Show";
        ArrayList lyginfo = new ArrayList();
        lyginfo.Add(poi.TeamID);
        GUIWC.OnClickWinTeam(action, lyginfo);
    }
}
