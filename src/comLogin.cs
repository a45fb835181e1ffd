/*
 * Applies a login reply. On success it stores the token on the connection and the account fields
 * on Me, then calls the connection's onLogin. On failure it shows the error on the loading screen
 * and resets the sent-login flag.
 */
using System.Collections;

public class comLogin : COM
{
	
	public comLogin()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		Say("comLogin");
		UltraConnection UC = UltraConnection.getInstance();
		
		// D[0] is the success flag; the other entries are laid out differently in each branch.
		if ((bool)D[0])
		{
			
			int UID = (int)D[1];
			string token = (string)D[2];
			string nick = (string)D[3];
			int sojID = (int)D[4];
			int KrajID = (int)D[5];
			int KlubID = (int)D[6];
			int KlubTeamID = (int)D[7];
			string cc = (string)D[8];
			int TeamID = (int)D[9];
			int GoldTeamID = (int)D[10];
			string PayLink = (string)D[11];
            
			UC.token = token;
			Me.UID = UID;
			Me.Nick = nick;
			Me.SojID = sojID;
			Me.KlubID = KlubID;
			Me.KlubTeamID = KlubTeamID;
			Me.KrajID = KrajID;
			Me.TeamID = TeamID;
			Me.GoldTeamID = GoldTeamID;
			Me.CC = cc;
			Me.PayLink = PayLink;
			
			UC.onLogin();
			Say("Zalogowany: " + UID + ", nick: " + nick);
			
		}
		else
		{
			SayError(D[1]);
			string lngError = (string)D[1];
			// The error code in D[1] is replaced by its LNG text when one exists, otherwise it is
			// shown as it is; -1 is the value passed to LoadingUpdate.
			if (UC.LNG[lngError] != null)
			{
				lngError = UC.LNG[lngError].ToString();
			}
			GUIGameController.getInstance().LoadingUpdate(lngError, -1);
			UC.hasSendLogin = false;
		}
		
	}
}
