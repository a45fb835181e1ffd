/*
 * Shows one page of a ranking list. Open reads the current and last page numbers from Da[2] and
 * the rows from Da[3], rebuilds the grid from RowPrefab, enables the paging buttons for the
 * current position and tints the viewer's own row, and the grid is repositioned on the next
 * Update. Each page button sends "TopNew" with a page number derived from the PAGE and MAX_PAGE
 * stored by the last Open, so they depend on Open having run.
 */
using System;
using System.Collections;
using UnityEngine;

public class winTopNew : WIN
{
    public Transform Grid;
    public Transform RowPrefab;
    public Transform Navigation;
    protected bool isAfterUpdateData;

    protected int PAGE;
    protected int MAX_PAGE;

    public winTopNew()
    {
    }

    public override void Open(ArrayList Da)
    {
        RowPrefab.gameObject.SetActive(false);

        ArrayList Pageing = (ArrayList)Da[2];
        ArrayList Data = (ArrayList)Da[3];

        PAGE = (int)Pageing[0];
        MAX_PAGE = (int)Pageing[1];

        CleanGrid(Grid); // uzuwam dotychczasowe     

        bool PageUpActive = true;
        bool PageDownActive = true;

        // Pages are 1-based: page 1 disables PageUp, page MAX_PAGE disables PageDown, and a single
        // page (1 of 1) disables both.
        if (PAGE == 1)
        {
            PageUpActive = false;
        }

        if (PAGE == MAX_PAGE)
        {
            PageDownActive = false;
        }

        Navigation.Find("PageUp").GetComponent<UIButton>().isEnabled = PageUpActive;
        Navigation.Find("PageDown").GetComponent<UIButton>().isEnabled = PageDownActive;

        int nCount = Data.Count;
        int myUID = Me.UID;

        for (int i = 0; i < nCount; i++)
        {
            ArrayList RowData = (ArrayList)Data[i];

            int Pos = (int)RowData[0];
            int uid = (int)RowData[1];
            string Nick = (string)RowData[2];
            string Klub = (string)RowData[3];
            string Flag = (string)RowData[4];
            int Lvl = (int)RowData[5];

            Transform newChild = Add2Grid(Grid, RowPrefab);

            STT(newChild, "uid", uid.ToString());

            STT(newChild, "Pos", Pos.ToString() + ".");
            STT(newChild, "Nick", Nick.ToString());
            STT(newChild, "Klub", Klub.ToString());
            STT(newChild, "Lvl", Lvl.ToString());

            newChild.Find("Flag").GetComponent<UISprite>().spriteName = Flag;

            // A row whose uid equals Me.UID gets a green Tlo background at alpha 0.5.
            if (myUID == uid)
            {
                newChild.Find("Tlo").GetComponent<UISprite>().color = Color.green;
                newChild.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f;
            }
        }

        RowPrefab.gameObject.SetActive(false);
        isAfterUpdateData = true;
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
        UIGrid uiGrid = Grid.GetComponent<UIGrid>();
        uiGrid.Reposition();
    }

    public void PageUpHome()
    {
        ArrayList param = new ArrayList();
        param.Add("TopNew");
        param.Add(1);
        Send(param);
    }
    public void PageUp()
    {
        ArrayList param = new ArrayList();
        param.Add("TopNew");
        // PAGE comes from the last Open, and because PageUp is disabled on page 1 the button does
        // not send 0 this way.
        param.Add(PAGE - 1);
        Send(param);
    }

    public void PageMe()
    {
        ArrayList param = new ArrayList();
        param.Add("TopNew");
        // Unlike the other buttons, this sends 0 instead of a page number.
        param.Add(0);
        Send(param);
    }

    public void PageDown()
    {
        ArrayList param = new ArrayList();
        param.Add("TopNew");
        param.Add(PAGE + 1);
        Send(param);
    }

    public void PageDownEnd()
    {
        ArrayList param = new ArrayList();
        param.Add("TopNew");
        param.Add(MAX_PAGE);
        Send(param);
    }


    public void BT_ShowMsg()
    {
        // The row is the hovered button's parent, and its uid label gives the id passed to the
        // mail window.
        Transform hoveredObject = UICamera.hoveredObject.transform;
        Transform row = hoveredObject.parent;

        string strUID = row.transform.Find("uid").GetComponent<UILabel>().text;
        int uid = Convert.ToInt32(strUID);

        Debug.Log("uid:" + uid);

        GUIWindowsCtrl.getInstance().OnClickWinMailBox("Msg", new ArrayList() { uid });
    }

}
