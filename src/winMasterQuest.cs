/*
 * Lists the player's master quests with their level, progress and next reward. Open destroys the
 * old rows, builds one row per quest from the hidden template and raises isAfterUpdateData. Update
 * then calls AfterUpdateData once on a later frame, after Destroy has removed the old rows, to lay
 * out the grid and reset the scroll view.
 */
using System;
using System.Collections;
using UnityEngine;

public class winMasterQuest : WIN
{

    public Transform Scroll;

    public Transform Grid;
    public Transform ItemPrefab;

    protected bool isAfterUpdateData = false;

    public System.Collections.Hashtable COLORS_LOGO = new System.Collections.Hashtable();
    public override void Open(ArrayList Da)
    {


        UIGrid gg = Grid.GetComponent<UIGrid>();

        for (int i = 0, imax = gg.transform.childCount; i < imax; i++)
        {
            Transform child = gg.transform.GetChild(i);
            Destroy(child.gameObject);
        };


        
        // Each entry is a list of image id, level, current progress, required amount and next
        // reward.
        ArrayList lista_master_quests = (ArrayList)Da[2];
        int imax2 = lista_master_quests.Count;


        // The template is hidden before copying, so each copy starts inactive and is switched on
        // below.
        ItemPrefab.gameObject.SetActive(false);
        for (int i = 0; i < imax2; i++)
        {
            ArrayList MQ = (ArrayList)lista_master_quests[i];

            string symageid = (string)MQ[0];

            int lvl = (int)MQ[1];
            int actual = (int)MQ[2];
            int need = (int)MQ[3];
            int  next_reward = (int)MQ[4];

            Transform TR = Instantiate(ItemPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            TR.name = (i + 1).ToString();
            TR.transform.parent = Grid;
            TR.localScale = new Vector3(1, 1, 1);
            TR.gameObject.SetActive(true);
            TR.gameObject.layer = Grid.gameObject.layer;

            UISprite IMG = TR.Find("Img").GetComponent<UISprite>();
         
            // The image id builds both the sprite name and the text keys, so id A gives sprite
            // MQ_A and name key {lng_MQ_A_Nazwa}.
            IMG.spriteName = "MQ_"+symageid;

            STT(TR, "Nazwa", "{lng_MQ_"+symageid+"_Nazwa}");
            STT(TR, "Opis", "{lng_MQ_" + symageid + "_Opis}");
            
            // N0 groups thousands by the current culture with no decimals, so 12500 can show as
            // 12,500.
            STT(TR, "Kasa", next_reward.ToString("N0") + " {Kasa}");
        
            STT(TR, "Lvl", lvl.ToString());

            Transform progress = TR.Find("Progress");
            // The bar fill is progress over requirement, computed in float, so 3 of 12 gives 0.25.
            // When need is 0 the bar is hidden and the reward reads MAX.
            progress.GetComponent<UIProgressBar>().value = (float)actual / (float)need;

            progress.Find("txt").GetComponent<UILabel>().text = actual.ToString() + "/" + need.ToString();
            if (need == 0)
            {
                progress.gameObject.SetActive(false);

                STT(TR, "Kasa", "MAX");

            }
        };

        isAfterUpdateData = true;

        ItemPrefab.gameObject.SetActive(false);
    }
    void Update()
    {
        if (isAfterUpdateData)
        {
            AfterUpdateData();
            isAfterUpdateData = false;
        }
    }
    public void AfterUpdateData()
    {
        UIGrid gg = Grid.GetComponent<UIGrid>();
        gg.Reposition();
        // The scroll view is reset after the grid is repositioned, so the reset works from the new
        // layout.
        UIScrollView UIS = Scroll.GetComponent<UIScrollView>();
        UIS.ResetPosition();

    }


}
