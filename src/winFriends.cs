/*
 * Lists friends as a fixed number of rows in a scrollable grid and routes per-row buttons to
 * GUIWindowsCtrl. Open destroys the old rows, builds maxRow new ones from the supplied friend data
 * and sets a flag; the next Update then repositions the grid and resets the scroll view. The
 * delete, invite and message handlers find their row through the hovered button's parent and read
 * uid and nick back from the row's labels, so those labels must keep the values Open wrote.
 */
using System;
using System.Collections;
using UnityEngine;

public class winFriends : WIN
{
	public Transform Grid;
	public Transform Scroll;
	public Transform RowPrefab;
	
	/// <summary>
	/// Set at the end of Open and cleared by Update, so the layout runs once, a frame after the
	/// rebuild.
	/// </summary>
	protected bool isAfterUpdateData = false;
	#region Methods

	public override void Open( ArrayList Da )
	{
		#region Dekodowanie tablic
		// dekP[0] is [maxRow, space for a new user]; dekP[1] holds rows as [uid, nick, klub,
		// online, deletable, status].
		ArrayList dekP = (ArrayList)Da[2];
		
		ArrayList pInfo = (ArrayList)dekP[0];
		ArrayList pData = (ArrayList)dekP[1];
		#endregion
		
		#region Czyszczenie Grida
		UIGrid grid = Grid.GetComponent<UIGrid>();
		// Destroy takes effect only at the end of the frame, so child indices stay valid while
		// this loop runs with the count read once.
		for (int i = 0, imax = grid.transform.childCount; i < imax; ++i)
		{
			Transform g = grid.transform.GetChild( i );
			Destroy( g.gameObject );
		}
		#endregion
		
		#region Pobranie informacji
		int maxRow = (int)pInfo[0];
		bool crtSpaceForNewUser = (bool)pInfo[1];
		#endregion
		
		#region Tworzenie gridu z wierszami
		int pRank = 0;
		int pLen = pData.Count;
		// Always builds maxRow rows even if fewer friends are returned; isEmpty marks a row with no
		// friend.
		for (int i = 0; i < maxRow; ++i)
		{
			pRank = i + 1;
			
			Transform crtGo = GameObject.Instantiate(
				RowPrefab,
				new Vector3(0, 0, 0),
				Quaternion.identity 
			);
			crtGo.name = pRank.ToString();
			crtGo.transform.parent = grid.transform;
			crtGo.localScale = new Vector3(1, 1, 1);
			crtGo.gameObject.SetActive(true);
			crtGo.gameObject.layer = grid.gameObject.layer;
			
			int uid = 0;
			string nick = string.Empty;
			string klub = string.Empty;
			bool isOnline = false;
			bool isDel = false;
			string status = String.Empty;
			bool isEmpty = true;
			if (pData.Count > i)
			{
				ArrayList ArrRow = (ArrayList)pData[i];
				uid = (int)ArrRow[0];
				nick = (string)ArrRow[1];
				klub = (string)ArrRow[2];
				isOnline = (bool)ArrRow[3];
				isDel = (bool)ArrRow[4];
				status = ArrRow[5].ToString();
				isEmpty = false;
			}
			// The status key is built from the status value, e.g. status 2 gives
			// "{lng_FriendsStatus2}"; empty rows clear it below.
			STT( crtGo, "Status", "{lng_FriendsStatus" + status + "}" );

			crtGo.Find( "uid" ).GetComponent<UILabel>().text = uid.ToString();
			crtGo.Find( "Pos" ).GetComponent<UILabel>().text = pRank.ToString() + ".";
			crtGo.Find( "Nick" ).GetComponent<UILabel>().text = nick; 
			crtGo.Find( "Klub" ).GetComponent<UILabel>().text = klub;
			crtGo.Find( "OnLine" ).GetComponent<UISprite>().spriteName = (isOnline ? "OnLine_on" : "OnLine_off");
			if (isEmpty)
			{
				crtGo.Find("OnLine").gameObject.SetActive(false);
				crtGo.Find("BT_Msg").gameObject.SetActive(false);
				STT( crtGo, "Status", string.Empty);
			}
			
			Transform btDel = crtGo.Find( "BT_Del" );
			btDel.gameObject.SetActive(isDel);
			
			Transform btAdd = crtGo.Find( "BT_Add" );
			Transform btZaproszenie = crtGo.Find( "BT_Zaproszenie" );

			// Only status "3" keeps the BT_Zaproszenie button.
			if( status != "3" )
			{
				btZaproszenie.gameObject.SetActive( false );
			}
			
			// BT_Add stays visible only on empty rows when the info flag allows a new user; all
			// other rows hide it.
			if (crtSpaceForNewUser && isEmpty)
			{
				continue;
			}
			btAdd.gameObject.SetActive(false);
		}
		#endregion
		
		#region Dektywacja ukrytego wiersza
		// Deactivated only after cloning, so each clone needs the explicit SetActive(true) above.
		RowPrefab.gameObject.SetActive(false);
		#endregion
		
		isAfterUpdateData = true;
	}
	/// <summary>
	/// Layout waits for this frame so the grid no longer counts the rows destroyed in Open.
	/// </summary>
	private void Update()
	{
		if( isAfterUpdateData )
		{
			AfterUpdateData();
			isAfterUpdateData = false;
		}
	}
	public void AfterUpdateData()
	{
		UIGrid grid = Grid.GetComponent<UIGrid>();
		grid.Reposition();
		
		UIScrollView scrollview = Scroll.GetComponent<UIScrollView>(); 
		scrollview.ResetPosition();
	}

	/**
	 * Wysyła zapytanie o dodanie nowego użytkownika do znajomych.
	 */
	public void SendFriendsAddUser()
	{
		GUIWindowsCtrl.getInstance().OnClickWinFriends("AddUser");
	}
	/**
	 * Usuwanie użytkownika ze znajomych.
	 */
	public void BT_DelUser()
	{
		Transform go = UICamera.hoveredObject.transform;
		Transform row = go.parent;
		string uid = row.Find("uid").GetComponent<UILabel>().text;
		string nick = row.Find("Nick").GetComponent<UILabel>().text;

		GUIWindowsCtrl.getInstance().OnClickWinFriendsDelUser( uid, nick );
	}
	/**
	 * Wysyła zapytanie o wstawienie nowego użytkownika jako zaproszenie.
	 */
	public void BT_Zaproszenie()
	{
		Transform go = UICamera.hoveredObject.transform;
		Transform row = go.parent;
		string uid = row.Find("uid").GetComponent<UILabel>().text;
		string nick = row.Find("Nick").GetComponent<UILabel>().text;

		GUIWindowsCtrl.getInstance().OnClickWinFriendsZaproszenie( uid, nick );
	}
	/**
	 * Wyświetla okno do wyboru tematu dla nowej wiadomości.
	 */
	public void BT_ShowMsg()
	{
		Transform go = UICamera.hoveredObject.transform;
		Transform row = go.parent;
		string sUid = row.Find("uid").GetComponent<UILabel>().text;
		// Convert.ToInt32 throws if the label is not a number; empty rows hold "0" and hide
		// BT_Msg.
		int uid = Convert.ToInt32(sUid);
		
		GUIWindowsCtrl.getInstance().OnClickWinMailBox( "Msg", new ArrayList() { uid } );	
	}
	#endregion
}
