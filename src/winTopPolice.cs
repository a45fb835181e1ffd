/*
 * Shows a ranking split by day and by page. Open reads from Da[2] the day index, day count, day
 * label, page, last page and rows, enables the day and page buttons for the current position,
 * replaces the grid rows with clones of RowPrefab and tints the viewer's own row. Every navigation
 * button sends "TopPolice" with a day and a page value: paging reuses DAY so the shown day stays
 * fixed, and the day buttons send page 0. Row buttons find their row through the hovered object's
 * parent and read its uid label to open mail or the user window.
 */
using System;
using System.Collections;
using UnityEngine;

public class winTopPolice : WIN
{
    public Transform Grid;
    public Transform RowPrefab;
    
    protected int DAY;
    protected int MAX_DAY;

    protected int PAGE;
    protected int MAX_PAGE;
    protected bool isAfterUpdateData;




    public winTopPolice()
    {
    }

    public override void Open(ArrayList Da)
    {
        ArrayList TopPolice = (ArrayList)Da[2];

        DAY = (int)TopPolice[0];
        MAX_DAY = (int)TopPolice[1];
        string sDay = (string)TopPolice[2];

        PAGE = (int)TopPolice[3];
        MAX_PAGE = (int)TopPolice[4];
        ArrayList Data = (ArrayList)TopPolice[5];

        int nCount = Data.Count;
        int myUID = Me.UID;

        bool PageUpActive = true;
        bool PageDownActive = true;

        // Days are 0-based indexes up to MAX_DAY - 1. DAY 0 disables DayNext and the last index
        // disables DayPrev, matching DayNext sending DAY - 1 and DayPrev sending DAY + 1.
        if (DAY == 0)
        {
            PageUpActive = false;
        }

        if (DAY == (MAX_DAY - 1) )
        {
            PageDownActive = false;
        }

        transform.Find("DayNext").GetComponent<UIButton>().isEnabled = PageUpActive;
        transform.Find("DayPrev").GetComponent<UIButton>().isEnabled = PageDownActive;

        transform.Find("Day").GetComponent<UILabel>().text = sDay;



        bool PageU = true;
        bool PageD = true;

        // Pages are 1-based, unlike days: page 1 disables PageUp and MAX_PAGE disables PageDown.
        if (PAGE == 1)
        {
            PageU = false;
        }

        if (PAGE == MAX_PAGE)
        {
            PageD = false;
        }

        transform.Find("PageUp").GetComponent<UIButton>().isEnabled = PageU;
        transform.Find("PageDown").GetComponent<UIButton>().isEnabled = PageD;
        

        // uzuwam dotychczasowe
        UIGrid uiGrid = Grid.GetComponent<UIGrid>();
        // Children are read by increasing index without shifting because Object.Destroy removes
        // them only at the end of the frame.
        for (int i = uiGrid.transform.childCount, j = 0; j < i; j++)
        {
            var child = uiGrid.transform.GetChild(j);
            UnityEngine.Object.Destroy(child.gameObject);
        }

        for (int i = 0; i < nCount; i++)
        {
            ArrayList RowData = (ArrayList)Data[i];

            int Pos = (int)RowData[0];
            int uid = (int)RowData[1];
            string Nick = (string)RowData[2];
            string Klub = (string)RowData[3];
            int Pkt = (int)RowData[4];
            string Flag = (string)RowData[5];


            // UIRow
            var newChild = Instantiate(RowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            // Each clone is named after its rank position.
            newChild.name = Pos.ToString();
            newChild.transform.parent = uiGrid.transform;


            newChild.Find("uid").GetComponent<UILabel>().text = uid.ToString();

            newChild.Find("Pos").GetComponent<UILabel>().text= Pos.ToString() + ".";
            newChild.Find("Nick").GetComponent<UILabel>().text = Nick;
            newChild.Find("Klub").GetComponent<UILabel>().text = Klub;
            newChild.Find("Pkt").GetComponent<UILabel>().text = Pkt.ToString();

            newChild.Find("Flag").GetComponent<UISprite>().spriteName = Flag;

            newChild.localScale = new Vector3(1, 1, 1);
            newChild.gameObject.SetActive(true);
            newChild.gameObject.layer = uiGrid.gameObject.layer;

            // The viewer's row gets a green Tlo at alpha 0.8.
            if(myUID == uid)
            {
                newChild.Find("Tlo").GetComponent<UISprite>().color = Color.green;
                newChild.Find("Tlo").GetComponent<UISprite>().alpha = 0.8f;
            }
        }

        RowPrefab.gameObject.SetActive(false);
        isAfterUpdateData = true;
    }

    void Update()
    {
        if(isAfterUpdateData)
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
        param.Add("TopPolice");
        // Every page request carries the current DAY so paging stays on the shown day.
        param.Add(DAY);
        param.Add(1);

        Send(param, false);
    }

    public void PageUp()
    {
        ArrayList param = new ArrayList();
        param.Add("TopPolice");
        param.Add(DAY);
        param.Add(PAGE - 1);

        Send(param, false);
    }

    public void PageMe()
    {
        ArrayList param = new ArrayList();
        param.Add("TopPolice");
        param.Add(DAY);
        // Sends 0 as the page value, as the day buttons also do.
        param.Add(0);

        Send(param, false);
    }

    public void PageDown()
    {
        ArrayList param = new ArrayList();
        param.Add("TopPolice");
        param.Add(DAY);
        param.Add(PAGE + 1);

        Send(param, false);
    }

    public void PageDownEnd()
    {
        ArrayList param = new ArrayList();
        param.Add("TopPolice");
        param.Add(DAY);
        param.Add(MAX_PAGE);

        Send(param, false);
    }

    public void DayPrev()
    {
        ArrayList param = new ArrayList();
        param.Add("TopPolice");
        // DayPrev raises DAY by one and sends page 0; it is disabled at MAX_DAY - 1.
        param.Add(DAY + 1);
        param.Add(0);

        Send(param, false);
    }

    public void DayNext()
    {
        ArrayList param = new ArrayList();
        param.Add("TopPolice");
        // DayNext lowers DAY by one with page 0; it is disabled at DAY 0, so the button never
        // sends -1.
        param.Add(DAY - 1);
        param.Add(0);

        Send(param, false);
    }


    /// <summary>
    /// This needs the clicked button to sit directly under a row that has a uid label, and
    /// Convert.ToInt32 throws on non-numeric text.
    /// </summary>
    private int getUID()
    {
        Transform hoveredObject = UICamera.hoveredObject.transform;
        Transform row = hoveredObject.parent;

        string strUID = row.transform.Find("uid").GetComponent<UILabel>().text;
        int uid = Convert.ToInt32(strUID);

        return uid;
    }
    public void BT_ShowMsg()
    {
        int uid = getUID();

        GUIWindowsCtrl.getInstance().OnClickWinMailBox("Msg", new ArrayList() { uid });
    }

    public void BT_ShowUser()
    {
        int uid = getUID();

        GUIWindowsCtrl.ShowUser(uid);
    }
}
