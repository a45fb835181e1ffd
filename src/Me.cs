/*
 * Holds the local player's identity in static fields and decides whether another world object
 * counts as a friend. set copies WID and the group IDs from a woInfo, but leaves UID, Nick and
 * MEwoInfo unchanged. getPos looks up the player's own woInfo by WID and caches it.
 */
using UnityEngine;

public class Me
{
    public static int UID = 0;
    public static int WID = 0;
    public static int SideID = 0;
    public static int SojID = 0;
    public static int KlubID = 0;
    public static int KrajID = 0;
    public static int KlubTeamID = 0;
    public static int TeamID = 0;
    public static int GoldTeamID = 0;
    public static string Nick = "";
    public static string CC = "";
    public static string PayLink = "";
    public static bool FriendlyFire = true;

    public static woInfo MEwoInfo;

    public static void set(woInfo woi) {
        WID = woi.WID;
        SideID=woi.SideID ;
        SojID=woi.SojID ;
        KlubID=woi.KlubID ;
        KrajID=woi.KrajID ;
        KlubTeamID=woi.KlubTeamID ;
        TeamID=woi.TeamID ;
        GoldTeamID = woi.GoldTeamID;
    }

    public static bool isFriend(int wid) {
     return isFriend(Spawner.getWO(wid));   
    }
    

    //jak jestem taki jak jest on lub ona
    public static bool isFriend(woInfo woi) {
        bool isF = false;
        // With FriendlyFire off, nobody is a friend. A positive SideID on the other object
        // overrides any alliance or club match: sharing SojID 3 while on sides 2 and 1 gives
        // false.
        if (!FriendlyFire) return false;
        if(woi.SojID>0 && woi.SojID == SojID) isF = true;
        if(woi.KlubID>0 && woi.KlubID == KlubID) isF = true;
        if (woi.SideID > 0) isF =  woi.SideID == SideID;

        return isF;  
    }
    public static bool isSojusznik(woInfo woi)
    {
        bool isF = false;
        if (woi.SojID > 0 && woi.SojID == SojID) isF = true;
        return isF;
    }



    /// <summary>
    /// WID 0 means no local player has been set yet.
    /// </summary>
    public static bool exist() {
        return WID != 0;
    }

    public static Vector3 getPos() {
        // The cache is refreshed when it is empty or when WID has changed since it was filled; if
        // the lookup yields null, the origin is returned.
        if(MEwoInfo==null || MEwoInfo.WID!=WID) MEwoInfo = Spawner.getWO(WID);
        if (MEwoInfo == null) return Vector3.zero;
        return MEwoInfo.transform.position;
    }
}
