using System.Collections;
using Mad;

public class comDopalacze : COM
{

	public comDopalacze()
	{
	}

	/// <summary>
	/// The boost lists are D1 attack, D2 defence, D3 health and D4 speed. Each is value, then two
	/// times converted with intT2floatT. The red flare list holds two plain ints.
	/// </summary>
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		int WID = (int)D[0];
		ArrayList D1 = (ArrayList)D[1];
		ArrayList D2 = (ArrayList)D[2];
		ArrayList D3 = (ArrayList)D[3];
		ArrayList D4 = (ArrayList)D[4];
		int SprayDostepny = (int)D[5];
		ArrayList D5 = (ArrayList)D[6];

		GUIGameController GGC = GUIGameController.getInstance();
        
		GGC.SetDopZdrowie(WID, (int)D3[0], intT2floatT((int)D3[1]), intT2floatT((int)D3[2]));
		GGC.SetDopAtak(WID, (int)D1[0], intT2floatT((int)D1[1]), intT2floatT((int)D1[2]));
		GGC.SetDopObrona(WID, (int)D2[0], intT2floatT((int)D2[1]), intT2floatT((int)D2[2]));
		GGC.SetDopSpeed(WID, (int)D4[0], intT2floatT((int)D4[1]), intT2floatT((int)D4[2]));
		GGC.SetSpray(SprayDostepny);
		GGC.SetRedFlare(WID, (int)D5[0], (int)D5[1]);
	}

}
