/*
 * Passes the three premium values to the GUI, in the order Kasa, PD, TR, and only when the GUI
 * exists.
 */
using System.Collections;

public class comPremium : COM
{

	public comPremium()
	{
	}

	public override void  Execute(NetworkConnection nc, ArrayList D)
	{

		int premiumKasa = (int)D[0];
		int premiumPD = (int)D[1];
		int premiumTR = (int)D[2];
		if (GUIGameController.getInstance() != null)
		{
			GUIGameController.getInstance().SetPremium(premiumKasa, premiumPD, premiumTR);
		}
	}
}
