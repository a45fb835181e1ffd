using System.Collections;

public class comPremium : COM
{

	public comPremium()
	{
	}

	/// <summary>
	/// Premium, money and experience values are passed on when the GUI exists.
	/// </summary>
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{

		int porzmium = (int)D[0];
		int iKasa = (int)D[1];
		int ukrEXP = (int)D[2];
		if (GUIGameController.getInstance() != null)
		{
			GUIGameController.getInstance().SetPremium(porzmium, iKasa, ukrEXP);
		}
	}
}
