/*
 * Shows a road of reward boxes with a progress bar. Open reads the menu name and progress values
 * from Da[2], the boxes from Da[3] and the just-opened boxes from Da[4], builds one grid item per
 * box and sizes the bar from how far nActual has passed each box threshold. AfterOpen then opens
 * the TrophyRoadOpen window with the opened boxes, and BT_OPEN sends a request to open the box
 * whose number is stored in the clicked item's name.
 */
using System.Collections;
using UnityEngine;
using System.Text.RegularExpressions;

public class winTrophyRoad : WIN {
protected string MENU = string.Empty;

public UISprite Progress;

public UIScrollView ScrollView;
public UIGrid Grid;

public TrophyRoadItem ItemPrefab;

public UILabel Current;
public UILabel Title;
public ToolTip HelpToolTip;

protected bool isAfterUpdateData;

private int ItemPrefabWidth = 200;

private ArrayList OpenedBox;

protected string lastMENU = string.Empty;

public winTrophyRoad() {}

#region public method
public override void Open(ArrayList Da)
{
    ItemPrefab.gameObject.SetActive(false);

    CleanGrid(Grid);

    ArrayList InfoArray = (ArrayList)Da[2];
    MENU = (string)InfoArray[0];

    string StringBonus = (string)InfoArray[1];
    int nActual = (int)InfoArray[2];
    int nMax = (int)InfoArray[3];

    Title.text = "{lng_TrophyRoad_" + MENU + "}";
    HelpToolTip.TEXT = "{lng_WinTrophyRoad_" + MENU + "}";

    ArrayList Boxes = (ArrayList)Da[3];
    OpenedBox = (ArrayList)Da[4];

    int Full = 0;
    int displayBoxPrev = 0;
    int displayBoxNext = 0;

    foreach (ArrayList Box in Boxes)
    {
        displayBoxPrev = displayBoxNext;

        var GO = Add2Grid<TrophyRoadItem>(Grid, ItemPrefab);

        int lp = (int)Box[0];
        GO.name = "bt_open_" + lp;

        displayBoxNext = (int)Box[1];
        string BoxType = (string)Box[2];
        string BoxLevel = (string)Box[3];
        int BoxState = (int)Box[4];

        string ImageName = BoxType + BoxLevel;

        string BG = "bg";
        bool ShowCheck = false;
        bool ButtonEnable = false;

        // State 1 shows the bgToOpen background and enables the button, state 2 shows the check
        // mark, and any other state keeps bg with the button disabled.
        if (BoxState == 1)
        {
            BG = "bgToOpen";
            ButtonEnable = true;

        } else if (BoxState == 2)
        {
            ShowCheck = true;
        }

        GO.BackGround.spriteName = BG;
        GO.MainSprite.spriteName = ImageName;
        GO.Check.gameObject.SetActive(ShowCheck);
        GO.GetComponent<UIButton>().enabled = ButtonEnable;

        // A reached box adds the full ItemPrefabWidth, otherwise a share of it for progress since
        // the previous threshold. With thresholds 100 and 300 and nActual 200, the width is 200 +
        // 200*100/200 = 300, and later boxes add nothing.
        int displayAll = displayBoxNext - displayBoxPrev;
        int displaySinceBoxPrev = nActual - displayBoxPrev;

        if(nActual >= displayBoxNext)
        {
            Full = Full + ItemPrefabWidth;
        }
        else if (displaySinceBoxPrev > 0)
        {
            Full = Full + (int)(ItemPrefabWidth * ((float)displaySinceBoxPrev / (float)displayAll));
        }

        GO.setTrophy(displayBoxNext);
    }

    Progress.width = Full;

    setCurrent(nActual, nMax);

    isAfterUpdateData = true;
}

    public void setCurrent(int actual, int max)
    {
        if (Current == null) return;

        // N0 adds group separators and no decimals, so 12345 shows as 12,345 in a culture using
        // commas.
        Current.text = actual.ToString("N0") + " / " + max.ToString("N0") + "{Trophy}";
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
    Grid.Reposition();

    // ScrollView is reset only when MENU changed since the last layout, so reopening the same menu
    // keeps the scroll position.
    if (lastMENU != MENU)
    {
        ScrollView.ResetPosition();

        lastMENU = MENU;
    }
}

public override void AfterOpen()
{
    if (OpenedBox != null && OpenedBox.Count > 0)
    {
        GUIWindowsCtrl.Instance.OpenLocalWindow("TrophyRoadOpen", OpenedBox);
    }
}

public void BT_OPEN()
{
    string name = UICamera.hoveredObject.transform.name;
    // Strips the bt_open_ prefix set in Open to recover the box number, and int.Parse throws if
    // the rest is not an integer.
    string val = Regex.Replace(name, "bt_open_", string.Empty);

    int Lp = int.Parse(val);

    ArrayList param = new ArrayList();
    param.Add("TrophyRoad");
    param.Add(MENU);
    param.Add(Lp);

    Send(param);
}
    #endregion
}
