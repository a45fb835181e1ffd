/*
 * Shows the rewards of an opened box. Open plays the attached AudioSource, reads the menu and
 * level from the first list in Da[2] and the awards from the second, and closes at once for any
 * menu other than "Box". It then sets the background sprite and fills slots generated for the
 * award count.
 */
using System.Collections;
using UnityEngine;

public class winTrophyRoadOpen : WIN {

    public UISprite Background;
    public TrophySlots Slots;

    public winTrophyRoadOpen() {}

    private AudioSource AS
    {
        get { return GetComponent<AudioSource>(); }
    }

    #region public method
    public override void Open(ArrayList Da)
    {
        AS.Play();

        ArrayList arrLeft = (ArrayList)Da[2];

        ArrayList InfoArray = (ArrayList)arrLeft[0];
        ArrayList Award = (ArrayList)arrLeft[1];

        string MENU = (string)InfoArray[0];
        string Level = (string)InfoArray[1];

        if (MENU != "Box")
        {
            CloseNow();
            return;
        }

        if (Background != null)
        {
            // For MENU "Box" and Level "2", the sprite name becomes bgBox2.
            string Img = MENU + Level;

            if (MENU == "Box")
            {
                Img = "bg" + Img;
            }

            Background.spriteName = Img;
        }

        Debug.Log("Rewards.Count: " + Award.Count);

        if (Slots == null)
        {
            return;
        }
        var slots = Slots.genSlots(Award.Count);

        Debug.Log("Slots: " + slots.Count);

        for (int i = 0; i < Award.Count; i++)
        {
            ArrayList AwardArray = (ArrayList)Award[i];

            string ImgName = (string)AwardArray[0];
            int Count = (int)AwardArray[1];

            // Awards beyond the slots that genSlots returned are not shown.
            if (i >= slots.Count)
            {
                break;
            }

            slots[i].Set(ImgName, Count);



        }


    }
    #endregion
}
