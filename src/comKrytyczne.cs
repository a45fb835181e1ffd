/*
 * Logs two timing values from the message, both labelled in milliseconds.
 */
using System.Collections;

public class comKrytyczne : COM
{
	
	public comKrytyczne()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		
		int krytyczne = (int)D[0];
		int wyslano = (int)D[1];
		Say("Krytyczne: " + krytyczne + "ms, " + wyslano + "ms");
	}
}
