using System.Collections;

public class comWorldEvent : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		string text = (string)D[0];
		int num = (int)D[1];
		// Only the "Kasa" event is handled and it is only logged; its D[2] is read only in that
		// case.
		if (text == "Kasa")
		{
			int num2 = (int)D[2];
			Say("Kasa: " + num2 + "$, pokazac nad obiektem wid:" + num);
		}
	}
}
