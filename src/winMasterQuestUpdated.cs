/*
 * Shows a master quest level-up: the reward amount, the GratulacjeMasterQuestNextLvl text from
 * UC.LNG with each {LVL} replaced by the new level, for example 4, and the quest's MQ_ sprite.
 */
using System.Collections;

public class winMasterQuestUpdated : WIN
{

    public override void Open(ArrayList Da)
    {

        ArrayList AP = (ArrayList)Da[2];
        string symageid = (string)AP[0];
        int lvl = (int)AP[1];
        int maxlvl_kasa = (int)AP[2];

        ST("Kasa", maxlvl_kasa.ToString()+" {Kasa}");

        string NextLvl = (string)UC.LNG["GratulacjeMasterQuestNextLvl"];
        transform.Find("Msg").GetComponent<UILabel>().text = NextLvl.Replace("{LVL}", lvl.ToString());


        transform.Find("Img").GetComponent<UISprite>().spriteName = "MQ_"+symageid;
    }
}
