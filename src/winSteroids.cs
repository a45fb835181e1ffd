/*
 * Shows a list of attribute bonuses, a grid of items with an enable state and an optional progress
 * bar, and a detail panel for one item. Open stores every item record in SteroidsInfo keyed by its
 * id, builds both grids and shows the first item's details. Clicking an item's button strips the
 * bt prefix from the button's name and shows that id's record from the same table. Grid layout and
 * the scroll reset run on the next Update.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

public class winSteroids : WIN
{
    public Transform Scroll;

    public Transform CechyGrid;
    public Transform SteroidsGrid;
    public Transform CechaPrefab;
    public Transform SterydPrefab;

	protected bool isAfterUpdateData = false;
	
	/// <summary>
	/// Rebuilt on every Open. ShowSteroidInfo reads records only from this table, so it must be
	/// filled before any detail is shown.
	/// </summary>
	private Hashtable SteroidsInfo;

    public override void Open(ArrayList Da)
    {
		SteroidsInfo = new Hashtable();
		
        CleanGrid(CechyGrid);
        CleanGrid(SteroidsGrid);

		// PARSE IN
		var Info   = (ArrayList)Da[2];
        var Char   = (ArrayList)Da[3];

        // Each bonus record is a name, shown as a {lng_} token, and a value shown with a plus
        // sign, so 5 becomes "+5".
        int CechyCount = Info.Count;
        for (int CId = 0; CId < CechyCount; CId++)
        {
            var Cecha = (ArrayList)Info[CId];
            string CName = (string)Cecha[0];
            int CValue = (int)Cecha[1];
            Transform CRow = Add2Grid(CechyGrid, CechaPrefab);
            STT(CRow, "Nazwa", "{lng_" + CName + "}");
            STT(CRow, "Val", "+" + CValue.ToString());
        }

        //CHARS
        int HTPack = Char.Count;
        string firstId = string.Empty;
        for (int HTid = 0; HTid < HTPack; HTid++)
        {
            var CharPack = (ArrayList)Char[HTid];
            // An item record is an id, an enabled flag, four ints and a float progress.
            // ShowSteroidInfo reads the same record as name, enabled, power, health, critical,
            // dodge and progress.
            string Id = (string)CharPack[0];
            bool Enabled = (bool)CharPack[1];
            int Value = (int)CharPack[2];
            int Attr = (int)CharPack[3];
            int Hit = (int)CharPack[4];
            int Def = (int)CharPack[5]; 
            float Progress = (float)CharPack[6];
            // Hashtable.Add throws an ArgumentException on a duplicate id, so ids must be unique
            // within one payload.
            SteroidsInfo.Add(Id, CharPack);
            if (firstId == string.Empty)
            {
                firstId = Id;
            }
            Transform CdHt = Add2Grid(SteroidsGrid, SterydPrefab);

            UISprite icon = CdHt.Find("img").GetComponent<UISprite>();
            // The icon keeps the template's sprite when the atlas has no sprite named after the
            // id.
            if (icon.atlas.GetSprite(Id) != null)
            {
                icon.spriteName = Id;
            }
            CdHt.Find("off").gameObject.SetActive(!Enabled);
            Transform b1 = CdHt.Find("bt");
            // Renaming the button to bt plus the id is how BT_STEROID_INFO learns which item was
            // clicked.
            b1.name = "bt" + Id;
            CdHt.gameObject.SetActive(true);
            // A progress value of 0 or less hides the bar.
            if (Progress > 0)
            {
                UIProgressBar bar = CdHt.Find("Progress").GetComponent<UIProgressBar>();
                bar.value = Progress;
            }
            else
            {
                SetActive(CdHt, "Progress", false);
            }
        }

        // With no items, firstId stays empty and the detail panel is hidden.
        ShowSteroidInfo(firstId);


        isAfterUpdateData = true;


        // The templates are hidden after cloning so they do not show as items.
        CechaPrefab.gameObject.SetActive(false);
        SterydPrefab.gameObject.SetActive(false);
    }

    void Update()
    {
        if (isAfterUpdateData)
        {
            AfterUpdateData();
            isAfterUpdateData = false;
        }
    }

    public void AfterUpdateData()
    {
        UIGrid ct = CechyGrid.GetComponent<UIGrid>();
        ct.Reposition();
        UIGrid st = SteroidsGrid.GetComponent<UIGrid>();
        st.Reposition();
        UIScrollView sp = Scroll.GetComponent<UIScrollView>();
        sp.ResetPosition();

    }

    public void BT_STEROID_INFO()
    {
        string Id = UICamera.hoveredObject.transform.name;
        // Only the leading "bt" is removed, so an id that itself contains "bt" stays whole.
        string cleanId = Regex.Replace(Id, "^bt", string.Empty);
        ShowSteroidInfo(cleanId);
    }

    private void ShowSteroidInfo(string id)
    {
        Transform Info = transform.Find("SteroidInfo");

        if (id == string.Empty)
        {
            Info.gameObject.SetActive(false);
            return;
        }

        // For an unknown id the Hashtable returns null, and the index access on the next lines
        // then throws.
        var SDetails = (ArrayList)SteroidsInfo[id];

        Info.gameObject.SetActive(true);

        string Nazwa = (string)SDetails[0];
        bool Enabled = (bool)SDetails[1];
        int sPower = (int)SDetails[2];
        int sHealth = (int)SDetails[3];
        int sCritical = (int)SDetails[4];
        int sDodge = (int)SDetails[5];
        float sProgress = (float)SDetails[6];

        STT(Info, "Nazwa", "{lng_" + Nazwa + "}");

        //icon
        UISprite icon = Info.Find("Img").GetComponent<UISprite>();
        if (icon.atlas.GetSprite(Nazwa) != null)
        {
            icon.spriteName = Nazwa;
        }
        // All bonuses write to the same two labels, so when several are positive only the last of
        // them is shown; they are cleared first, so an item without a bonus shows none.
        STT(Info, "Cecha", string.Empty);
        STT(Info, "Val", string.Empty);
        if (sPower > 0)
        {
            STT(Info, "Cecha", "{lng_Sila}");
            STT(Info, "Val", "+" + sPower.ToString());
        }
        if (sHealth > 0)
        {
            STT(Info, "Cecha", "{lng_Zdrowie}");
            STT(Info, "Val", "+" + sHealth.ToString());
        }
        if (sCritical > 0)
        {
            STT(Info, "Cecha", "{lng_Krytyczne}");
            STT(Info, "Val", "+" + sCritical.ToString());
        }
        if (sDodge > 0)
        {
            STT(Info, "Cecha", "{lng_Blok}");
            STT(Info, "Val", "+" + sDodge.ToString());
        }

        TranslateAll();
    }
}
