/*
 * Gives the whole promo payload to the GUI unchanged.
 */
using System.Collections;

public class comPromo : COM
{
	public comPromo()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
		GUIGameController GGC = GUIGameController.getInstance();
		GGC.Promo(D);
		
	}
}
