/*
 * Shows the passive items of one category in a scrollable grid, together with a category menu and
 * a preview panel. Open rebuilds the menu and the grid from the incoming rows and previews the row
 * whose ID equals the selected ID. Clicking an item only refreshes the preview. Clicking a
 * category or the preview's upgrade action sends a "PassiveItems" request through Send. Grid and
 * scroll positions are reset on the next Update, which the isAfterUpdateData flag triggers.
 */
using System;
using System.Collections;
using UnityEngine;

public class winPassiveItems : WIN {

    public Transform MenuCategory = null;
    public UIGrid UIG;
    public UIScrollView UISV;
    public uiPassiveItemPreview ItemPreview;
    /// <summary>
    /// True once some row has filled the preview during the current Open; it decides whether the
    /// preview panel is shown.
    /// </summary>
    private bool _PreviewInited = false;

    public uiPassiveCategory CategoryPrefab;
    public uiPassiveItem ItemPrefab;
    /// <summary>
    /// Set at the end of Open and cleared by Update after the grid and scroll view are re-laid.
    /// </summary>
    protected bool isAfterUpdateData = false;

    private ItemCategory CAT;

    /// <summary>
    /// Subscribing in Awake adds the upgrade handler once per component, not once per Open.
    /// </summary>
    private void Awake() {
        ItemPreview.onUpgrade += OnClickUpgrade;
    }
    public override void Open(ArrayList Da) {
        _PreviewInited = false;
        CategoryPrefab.SetActive(false);
        ItemPrefab.SetActive(false);
        CleanGrid(UIG);

        ArrayList Info = (ArrayList)Da[2];
        ArrayList Items = (ArrayList)Da[3];

        CAT = (ItemCategory)(int)Info[0];
        int selctedItemId = (int)Info[1];

        genCategoryMenu();
        Debug.Log("ITEMS: " + Items.Count);
        foreach (ArrayList row in Items) {
            ArrayList itemInfo = (ArrayList)row[0];
            int ItemID = (int)itemInfo[0];

            // Each row gets its own grid entry and click handler; if several rows carry the
            // selected ID, the last one ends up in the preview.
            var uipi = this.Add2Grid<uiPassiveItem>(UIG, ItemPrefab);
            uipi.Set(row);
            uipi.onClick += OnClickPassiveItem;
            if (selctedItemId == ItemID) {
                _PreviewInited = true;
                UpdatePreview(uipi);
            }
        }
        // The preview stays hidden when no row matched, including when Items is empty.
        ItemPreview.SetActive(_PreviewInited);
        isAfterUpdateData = true;
    }

    void OnClickPassiveItem(uiPassiveItem item) {
        UpdatePreview(item);
    }

    void OnClickCategory(uiPassiveCategory uipc) {
        _PreviewInited = false;
        ArrayList Da = new ArrayList();
        Da.Add("PassiveItems");
        Da.Add((int)uipc.Category);
        // A category request carries only the category; the upgrade request below adds the item ID
        // as a third element.
        Send(Da);
    }

    void OnClickUpgrade(int ItemID) {
        ArrayList Da = new ArrayList();
        Da.Add("PassiveItems");
        Da.Add((int)CAT);
        Da.Add(ItemID);
        Send(Da);
    }

    private void genCategoryMenu() {
        CleanChildrens(MenuCategory, true);
        // Adds one menu entry for each ItemCategory value except None, and marks the entry equal
        // to CAT as selected.
        foreach (ItemCategory category in Enum.GetValues(typeof(ItemCategory))) {
            if (category == ItemCategory.None) {
                continue;
            }

            var categoryItem = this.AddChild(MenuCategory, CategoryPrefab);
            categoryItem.Set(category);
            categoryItem.isSelected = CAT == category;
            categoryItem.onClick += OnClickCategory;
        }

    }

    /// <summary>
    /// The layout reset runs one frame after Open, once the new grid children exist.
    /// </summary>
    private void Update() {
        if (isAfterUpdateData) {
            AfterUpdateData();
            isAfterUpdateData = false;
        }
    }

    public void AfterUpdateData() {
        UIG.Reposition();
        UISV.ResetPosition();
    }

    public override void AfterClose() {
        _PreviewInited = false;
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so indices run from 1 to Length-1
    /// and the first declared value is never picked; with four values the index is 1, 2 or 3.
    /// </summary>
    public static T GetRandomEnumWithoutFirst<T>() {
        T[] values = (T[])Enum.GetValues(typeof(T));
        return values[UnityEngine.Random.Range(1, values.Length)];
    }

    private void UpdatePreview(uiPassiveItem item) {
        // Unity's bool conversion skips the update when the preview reference is unassigned or
        // destroyed.
        if (ItemPreview) {
            ItemPreview.Set(item);
        }
    }

}
