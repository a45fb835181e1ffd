/*
 * Formats milliseconds for the GUI clock: mm:ss under an hour, e.g. 125000 gives 02:05; otherwise
 * hh:mm:ss, e.g. 3725000 gives 01:02:05.
 */
using System;
using System.Collections;

public class comZegar : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		int miliseconds = (int)D[0];
		string color = (string)D[1];
		TimeSpan timeSpan = TimeSpan.FromMilliseconds(miliseconds);
		string text = string.Empty;
		text = ((timeSpan.Hours <= 0) ? $"{timeSpan.Minutes:D2}:{timeSpan.Seconds:D2}" : $"{timeSpan.Hours:D2}:{timeSpan.Minutes:D2}:{timeSpan.Seconds:D2}");
		GUIGameController instance = GUIGameController.getInstance();
		instance.SetZegar(text, color);
	}
}
