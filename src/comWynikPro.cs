using System.Collections;

public class comWynikPro : COM
{
	public override void Execute(NetworkConnection nc, ArrayList D)
	{
		// Takes eight values in a fixed order; losses, wins and place arrive as strings, not
		// numbers.
		int mode = (int)D[0];
		string losses = (string)D[1];
		string wins = (string)D[2];
		string place = (string)D[3];
		int exp = (int)D[4];
		int next_level_exp = (int)D[5];
		string rang_name = (string)D[6];
		string rang_texture_name = (string)D[7];
		GUIGameController instance = GUIGameController.getInstance();
		instance.SetWynikPro(mode, losses, wins, place, exp, next_level_exp, rang_name, rang_texture_name);
	}
}
