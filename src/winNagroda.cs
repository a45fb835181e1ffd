/*
 * Shows a reward popup with a heading, a message and the rewards received. The grid already holds
 * one child per reward type. Open hides them all, then shows and fills only the types named in the
 * payload, and sets repositionNow so the grid lays out the visible ones.
 */
using UnityEngine;
using System.Collections;

public class winNagroda : WIN
{
    public Transform Grid;
    private UIGrid UIG;

    public override void Open(ArrayList Da)
    {

        ArrayList AP = (ArrayList)Da[2];
        string head = (string)AP[0];
        string msg = (string)AP[1];
        ArrayList DN = (ArrayList)AP[2];
        ST("Head", head);
        ST("Msg", msg);





        UIG = Grid.GetComponent<UIGrid>();
        for (int i=0, imax = UIG.transform.childCount; i<imax; i++)
        {
            Transform child = UIG.transform.GetChild(i);
        
            child.gameObject.SetActive(false);
        }
        
        for (int i = 0, imax = DN.Count; i < imax; i++)
        {
            ArrayList nagrody = (ArrayList)DN[i];
            
            string typ = (string)nagrody[0];
            int ilosc = (int)nagrody[1];

            // A type with no matching child is skipped. A repeated type fills the same child
            // again, so the last amount is the one shown.
            Transform TR = UIG.transform.Find(typ);
            if(TR!=null)
            {
                // Kasa amounts get the {Kasa} suffix, PremiumKasa and PremiumPD get {lng_Days},
                // and any other type shows the number alone.
                string sdata = ilosc.ToString("N0");
                switch (typ)
                { case "Kasa":sdata = ilosc.ToString("N0") + " {Kasa}"; break;
                        case "PremiumKasa":case "PremiumPD":sdata = ilosc.ToString("N0") + " {lng_Days}"; break;
                }
                STT(TR, "Val", sdata);
    
              
                TR.gameObject.SetActive(true);
            }
            
        }
        UIG.repositionNow = true;

       

    }
    
    

}
