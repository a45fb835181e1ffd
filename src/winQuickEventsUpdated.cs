/*
 * Shows a quick event reward. For "PassiveItem", A[3] gives the rarity and the reward string is
 * parsed as the assigned item ID. Any other type shows the amount with a type token and the "QE_"
 * event icon. Both displays start hidden, so only one shows.
 */
using System;
using System.Collections;
using UnityEngine;

public class winQuickEventsUpdated : WIN {
    public Transform tNagroda;
    public uiPassiveItem uiPassiveItem;

    public override void Open(ArrayList Da) {
        ArrayList A = (ArrayList)Da[2];
        tNagroda.SetActive(false);
        uiPassiveItem.SetActive(false);

        // USTAW DANE
        String _quickEventMenu = (String)A[0];
        String rewardsType = (String)A[1];
        String reward = (String)A[2];

        if (rewardsType == "PassiveItem") {
            ItemRarity rarity = ((ItemRarity)((int)A[3]));
            // int.Parse throws if the reward text is not a number.
            int itemAssignedId = int.Parse(reward);
            uiPassiveItem.Set(rarity, itemAssignedId,0);
            uiPassiveItem.SetActive(true);
        } else {
            ST("Nagroda", reward + " {" + rewardsType + "}");

            UISprite icon = transform.Find("Img").GetComponent<UISprite>();
            icon.spriteName = "QE_" + _quickEventMenu;

            tNagroda.SetActive(true);
        }
    }
}
