/*
 * Pop-up list for picking one entry, given by ID and name, on behalf of another window. Open
 * stores the parent window's id and the search type, sets up the filter hint and lists the rows.
 * With search type "Local" the filter narrows the held rows in place; otherwise each filter change
 * sends a "PopUpSelect" request. Clicking a row passes its ID and name to the parent through
 * SendMessage("PopUpBtClick") and closes the pop-up.
 */
using System;
using System.Collections;
using UnityEngine;

public class winPopUpSelect : WIN {
    public UIScrollView Scroll;
    public UIGrid Grid;
	public Transform PrefabRow;
    [HideInInspector]
    public bool isAfterUpdateData = false;
    /// <summary>
    /// Rows of [int id, string name], kept so that local filtering can rebuild the grid without a
    /// request.
    /// </summary>
    ArrayList Data;
    private String WinParentId = String.Empty;
    private String SearchType = String.Empty;
    public UIInput Filtr;

    public override void Open(ArrayList Da) {
		PrefabRow.gameObject.SetActive(false);
        ArrayList Pd = (ArrayList)Da[2];
        ArrayList Dd = (ArrayList)Da[3];
        WinParentId = (String)Pd[0];
        SearchType = (String)Pd[1];
        int cnt = (int)Pd[2];
        String txt = (String)Pd[3];
        setMinChars(txt, cnt);
        setData(Dd);
	}

    public void setData(ArrayList al) {
        Data = al;
        UpdateData();
    }

    /// <summary>
    /// With an empty fil, clears the input and shows a hint in which "{v}" of the translated
    /// "MinChars" text becomes c. The hint stays blank when c is 0 or the input is focused. A
    /// non-empty fil leaves the input as it is. The input is focused in both cases.
    /// </summary>
    public void setMinChars(String fil, int c) {
        string filtr = TranslateIT("MinChars").ToString().Replace("{v}", c.ToString());
        if (fil.Length > 0) {
            // nic nie pisz
        } else {
            Filtr.value = String.Empty;
            Filtr.defaultText = c > 0 && !Filtr.isSelected ? filtr : String.Empty;
        }
        Filtr.isSelected = true;
    }

    public void ClearFiltr() {
        Filtr.value = string.Empty;
        Filtr.isSelected = true;
    }

    public void FiltrChange() {
        if (SearchType == "Local") {
            UpdateData();
        } else {
            ArrayList ToSend = new ArrayList();
            ToSend.Add("PopUpSelect");
            ToSend.Add(SearchType);
            ToSend.Add(WinParentId);
            ToSend.Add(Filtr.value);
            Send(ToSend);
        }
    }

    public void UpdateData() {
        CleanGrid(Grid);
        // The flag is set before the null check, so an emptied grid is also re-laid on the next
        // frame.
        isAfterUpdateData = true;
        if (Data == null) { return; }
        for (int i = 0; i < Data.Count; i++) {
            ArrayList rH = (ArrayList)Data[i];
            int ik = (int)rH[0];
            String iV = (String)rH[1];
            if (SearchType == "Local") {
                // A case-sensitive substring match; an empty filter keeps every row.
                if (!iV.Contains(Filtr.value)) {
                    continue;
                }
            }
			Transform np = Add2Grid(Grid, PrefabRow);
            // The row's object name holds the display name, which BT_CLICK returns to the parent.
            np.name = iV;
            STT(np, "name", iV);
            STT(np, "id", ik.ToString());
        }
    }

    public void Clear() {
    }

    /// <summary>
    /// Reads the "id" label of the hovered row; int.Parse throws if that text is not a number. If
    /// no parent window is found, nothing is sent, but the pop-up still closes.
    /// </summary>
    public void BT_CLICK() {
        Transform _t = UICamera.hoveredObject.transform;
        UILabel id_ = _t.Find("id").GetComponent<UILabel>();

        String id = id_.text;
        int ID = int.Parse(id);

        WIN winParent = GUIWC.getWin(WinParentId);
        if (winParent != null) {
            winParent.SendMessage("PopUpBtClick", new ArrayList() { ID, _t.name });
        }
        CloseNow();
    }

    /// <summary>
    /// The grid and scroll view are re-laid one frame after the rows change.
    /// </summary>
    void Update() {
        if (isAfterUpdateData) {
            AfterUpdateData();
            isAfterUpdateData = false;
        }
    }

    public void AfterUpdateData() {
        Grid.Reposition();
        Scroll.ResetPosition();
    }

    public void Test() {
        UnityEngine.Debug.Log("DZIALA :D");
    }
}
