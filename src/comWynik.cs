/*
 * Only mode 3 is handled: the list in D[1] goes to SetWynikSides.
 */
using System.Collections;

public class comWynik : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		int mode = (int)D[0];
		if (mode != 3)
		{
			return;
		}
		GUIGameController instance = GUIGameController.getInstance();
		instance.SetWynikSides((ArrayList)D[1]);
	}
}
