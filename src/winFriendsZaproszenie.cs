/*
 * Shows a friend invitation from the nickname in the opening data and keeps the sender's id as a
 * string. It then sends that unconverted id to the friends controller as an accept or a reject
 * request.
 */
using UnityEngine;
using System.Collections;

public class winFriendsZaproszenie : WIN
{	
	public string uid = string.Empty;
		
	public override void Open( ArrayList Da )
	{
		ArrayList L = (ArrayList)Da[2];		
		uid = (string)L[0];
		string nick = (string)L[1];
		
		ST("Nick", nick);
	}
	public void SendZaproszenieAkceptuj()
	{
		ArrayList al = new ArrayList(){uid};		
		GUIWindowsCtrl.getInstance().OnClickWinFriends("ZaproszenieAkceptuj", al);
	}
	public void SendZaproszenieOdrzuc()
	{		
		ArrayList al = new ArrayList(){uid};		
		GUIWindowsCtrl.getInstance().OnClickWinFriends("ZaproszenieOdrzuc", al);
	}
}
