/*
 * Only the "Kasa" event is handled, and only by logging the amount with the object id.
 */
using System.Collections;

public class comWorldEvent : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		string eventName = (string)D[0];
		int wid = (int)D[1];
		if (eventName == "Kasa")
		{
			int kasa = (int)D[2];
			Say("Kasa: " + kasa + "$, pokazac nad obiektem wid:" + wid);
		}
	}
}
