using System.Collections;
using Mad;

public class comDopalacze : COM
{

	public comDopalacze()
	{
	}

	/// <summary>
	/// The boost lists are attack, defence, health and speed. Each is value, then two times
	/// converted with intT2floatT. The red flare list holds two plain ints.
	/// </summary>
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		int WID = (int)D[0];
		ArrayList dopAtak = (ArrayList)D[1];
		ArrayList dopObrona = (ArrayList)D[2];
		ArrayList dopZdrowie = (ArrayList)D[3];
		ArrayList dopSpeed = (ArrayList)D[4];
		int SprayDostepny = (int)D[5];
		ArrayList redFlare = (ArrayList)D[6];

		GUIGameController GGC = GUIGameController.getInstance();
        
		GGC.SetDopZdrowie(WID, (int)dopZdrowie[0], intT2floatT((int)dopZdrowie[1]), intT2floatT((int)dopZdrowie[2]));
		GGC.SetDopAtak(WID, (int)dopAtak[0], intT2floatT((int)dopAtak[1]), intT2floatT((int)dopAtak[2]));
		GGC.SetDopObrona(WID, (int)dopObrona[0], intT2floatT((int)dopObrona[1]), intT2floatT((int)dopObrona[2]));
		GGC.SetDopSpeed(WID, (int)dopSpeed[0], intT2floatT((int)dopSpeed[1]), intT2floatT((int)dopSpeed[2]));
		GGC.SetSpray(SprayDostepny);
		GGC.SetRedFlare(WID, (int)redFlare[0], (int)redFlare[1]);
	}

}
