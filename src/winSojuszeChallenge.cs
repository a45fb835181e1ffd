/*
 * Shows one page of an alliance challenge ranking. The window has a banner and description keyed
 * by the challenge type, a countdown to the end, page navigation, and one row per ranked alliance,
 * with the row matching Me.SojID tinted. Every page button and the countdown's end go through
 * SEND, which requests the challenge id with a page number; PageMe and the countdown end both send
 * page 0. The row buttons read the sid or uid label back from the row.
 */
using System;
using System.Collections;
using UnityEngine;

public class winSojuszeChallenge : WIN
{
	public UISprite BIG;
	public UILabel Desc;
	public DayTimeCounter TimeLeft;
    public UIGrid Grid;
    public Transform RowPrefab;
	public Transform NavigationPage;

	protected bool isAfterUpdateData = false;
	protected int ID = 0;
	protected int PAGE = 0;
	protected int MAX_PAGE = 0;
	protected string TYPE = string.Empty;
	private bool isInited = false;
	
	/// <summary>
	/// The isInited guard subscribes DayTimeCounterEnd only once. Without it, repeated Open calls
	/// would add the handler again, and each countdown end would send several requests.
	/// </summary>
	private void Init() {
		if (isInited) {
			return;
		}
		
		TimeLeft.onEnd += DayTimeCounterEnd;
		
		isInited = true;
	}

    public override void Open(ArrayList Da)
    {
		Init();

        RowPrefab.SetActive(false);
		//	parse incoming data
		var Info = (ArrayList)Da[2];
		var L    = (ArrayList)Da[3];
		ID = (int)Info[0];
		TYPE = (string)Info[1];
		// Info holds, in order: the challenge id, type, seconds to end, current page and page
		// count.
		int secToEnd  = (int)Info[2];
		
		// page
		PAGE = (int)Info[3];
		MAX_PAGE = (int)Info[4];
		
		// big banner
		BIG.spriteName = "DQ_" + TYPE;
		Desc.text = "{lng_DQ_" + TYPE + "}";
		TimeLeft.Day = (string)UC.LNG["Day"];	
		TimeLeft.Days = (string)UC.LNG["Days"];	
		TimeLeft.HideOnEnd = false;
		
		TimeLeft.Set(secToEnd);
		// When the seconds to end are zero or less, the countdown text is replaced with the
		// translated Ended string. HideOnEnd set to false keeps the counter visible either way.
		if (secToEnd <= 0) {
			TimeLeft.Set((string)UC.LNG["Ended"]);
		}
		
		// Navigation appears only with more than one page. On page 1 the two up buttons are
		// disabled, and on the last page the two down buttons are disabled. For example, page 1 of
		// 3 enables only PageDown and PageDownEnd.
		bool v = MAX_PAGE > 1;
		NavigationPage.SetActive(v);
		if (v) {
			bool vPageUp = true;
			bool vPageDown = true;
			bool vPageUpHome = true;
			bool vPageDownEnd = true;
			
			if (PAGE == 1) {
				vPageUp = false;
				vPageUpHome = false;
			}
			if (PAGE == MAX_PAGE) {
				vPageDown = false;
				vPageDownEnd = false;
			}
			
			NavigationPage.Find("PageUpHome").GetComponent<UIButton>().isEnabled = vPageUpHome;
			NavigationPage.Find("PageUp").GetComponent<UIButton>().isEnabled = vPageUp;
			NavigationPage.Find("PageDown").GetComponent<UIButton>().isEnabled = vPageDown;
			NavigationPage.Find("PageDownEnd").GetComponent<UIButton>().isEnabled = vPageDownEnd;
		}

		ShowTab(L, Me.SojID);
	}

	private void ShowTab(ArrayList D, int SojID) {
        CleanGrid(Grid);

		int ItemSize = D.Count;

		// Each row holds position, alliance id, short tag, name, points and a uid. sid and uid are
		// written to labels so the row buttons can read them back.
		for (int c = 0; c < ItemSize; c++) {
			var row = (ArrayList)D[c];
			
			int pos = (int)row[0];
			int sid = (int)row[1];
			string sShort = (string)row[2];
			string sName = (string)row[3];
			int pkt = (int)row[4];
			
			int uid = (int)row[5];
			
			Transform r = Add2Grid(Grid, RowPrefab);
			
			STT(r, "sid", sid.ToString());
			STT(r, "uid", uid.ToString());
			
			STT(r, "Pos", pos.ToString() + ".");
			STT(r, "Short", sShort);
			STT(r, "Nazwa", sName);
			STT(r, "Pkt", pkt.ToString());
			var uiSprite = r.Find("PosChange").GetComponent<UISprite>();
			uiSprite.spriteName = "none";

			if (SojID == sid) {
				// moj sojusz
				r.Find("Tlo").GetComponent<UISprite>().color = Color.green;
				r.Find("Tlo").GetComponent<UISprite>().alpha = 0.5f;
			}
		}
		
		isAfterUpdateData = true;
	}
	
	void Update()
	{
		if (isAfterUpdateData) {
			AfterUpdateData();
			isAfterUpdateData = false;
		}	
	}

    public void AfterUpdateData()
    {
		Grid.Reposition();
    }
	
	public void DayTimeCounterEnd() {
		SEND(0);
	}
	
	/// <summary>
	/// The request is built as the name SojuszeChallenge, then the challenge id, then the page
	/// number.
	/// </summary>
	public void SEND(int p) {
		var A = new ArrayList();
		A.Add("SojuszeChallenge");
		A.Add(ID);
		A.Add(p);
		Send(A, true);
	}
	
	public void PageUpHome() {
		SEND(1);
	}
	/// <summary>
	/// PageUp and PageDown step from the PAGE stored by the last Open. Their buttons are disabled
	/// at the ends, so these two never request page 0 or MAX_PAGE + 1.
	/// </summary>
	public void PageUp() {
		SEND(PAGE - 1);
	}
	public void PageMe() {
		SEND(0);
	}
	public void PageDown() {
		SEND(PAGE + 1);
	}
	public void PageDownEnd() {
		SEND(MAX_PAGE);
	}
	
	public void BT_ShowMsg()
	{
		var H = UICamera.hoveredObject.transform;
		var HL = H.parent;
		var sUID = HL.Find("uid").GetComponent<UILabel>().text;
		
		int UID = Convert.ToInt32(sUID);
		
		Debug.Log("uid:" + UID);
		
		GUIWindowsCtrl.getInstance().OnClickWinMailBox("Msg", new ArrayList() { UID});
	}
	
	public void BT_ShowSojusz()
	{
		var H = UICamera.hoveredObject.transform;
		var HL = H.parent;
		var sSID = HL.Find("sid").GetComponent<UILabel>().text;
		
		int SID = Convert.ToInt32(sSID);
		
		GUIWindowsCtrl.getInstance().OnClickWinSojusz("Show", new ArrayList() { SID});
	}
	
	/// <summary>
	/// Sends the current challenge id together with the clicked row's alliance id. It goes through
	/// the controller's Send rather than this window's SEND.
	/// </summary>
	public void BT_ShowPKT() {
		var H = UICamera.hoveredObject.transform;
		var HL = H.parent;
		var sSID = HL.Find("sid").GetComponent<UILabel>().text;
		
		int SID = Convert.ToInt32(sSID);
		
		var request = new ArrayList();
		request.Add("SojuszeChallengePkt");
		request.Add(ID);
		request.Add(SID);
		GUIWindowsCtrl.getInstance().Send(request);
	}
}
