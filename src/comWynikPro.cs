using System.Collections;

public class comWynikPro : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		// Takes eight values in a fixed order; the colour and the side names arrive as strings, the
		// points as numbers.
		int timeLeft = (int)D[0];
		string color = (string)D[1];
		string sideName1 = (string)D[2];
		string sideName2 = (string)D[3];
		int points1 = (int)D[4];
		int points2 = (int)D[5];
		string flag1 = (string)D[6];
		string flag2 = (string)D[7];
		GUIGameController instance = GUIGameController.getInstance();
		instance.SetWynikPro(timeLeft, color, sideName1, sideName2, points1, points2, flag1, flag2);
	}
}
