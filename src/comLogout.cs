/*
 * Quits the application as soon as a logout message arrives.
 */
using System.Collections;
using UnityEngine;
	
public class comLogout : COM
{
	
	public comLogout()
	{
		
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		Application.Quit();
	}
}
