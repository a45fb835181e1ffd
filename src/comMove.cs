/*
 * Applies one frame of movement updates. A frame numbered lower than the last one accepted is
 * dropped whole. Each later entry either moves a known object or, for an unknown ID, asks the
 * server about it no more than once every 3 seconds. For a known object, WD gets the frame check
 * and NIT gets the new position, rotation and speed type, each only when that component exists and
 * is enabled.
 */
using Mad;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class comMove : COM
{
    /// <summary>
    /// Highest frame number accepted so far; ResetFrame sets it back to 0 so lower numbers pass
    /// again.
    /// </summary>
    private static int _Frame = 0;
    public static int Frame { get { return _Frame; } }
    public static void ResetFrame()
    {
        _Frame = 0;
    }


    private static Spawner SPAWNER;
    private static UltraConnection UC;

    /// <summary>
    /// Kolejka wyslania do servra dane o nieznanych WO...
    /// </summary>
    public static Dictionary<int, System.DateTime> QueueToServ = new Dictionary<int, System.DateTime>();


    public static int Pakiety = 0; 


    public comMove()
    {
    }

    public override void Execute(NetworkConnection nc, ArrayList D)
    {
        int f = (int)D[0];

        // An equal frame number still passes, so a repeat of the last frame is applied again.
        if (f < _Frame) {
            return;
        }
        _Frame = f;

        if (SPAWNER == null) {
            SPAWNER = Spawner.getInstance();
        }
        if (SPAWNER == null) {
            return;
        }
        if (!SPAWNER.LevelActive()) {
            return;
        }

        if (UC == null) {
            UC = UltraConnection.getInstance();
        }
        if (UC == null) {
            return;
        }

             
        int size = D.Count;
        int RemMyWID = Me.WID;


        for (int i = 1; i < size; i++) {
            ArrayList iD = (ArrayList)D[i];
            int WO_ID = (int)iD[0];

            woInfo W = Spawner.getWO(WO_ID);
            if (W == null) {
                // Example: an unknown ID first seen at time T is queued with T, so the request
                // goes out at once and the next may go at T plus 3000. The entry stays in the
                // queue even after the object becomes known.
                if (!QueueToServ.ContainsKey(WO_ID)) {
                    QueueToServ.Add(WO_ID, cTime.Now);
                }
                // co 3 sekundy pytaj servra o nieznany WO
                if (QueueToServ[WO_ID] <= cTime.Now) {
                    QueueToServ[WO_ID] = cTime.AddNow(3000d);
                    UC.SendWInfo(WO_ID);
                }
            }
            else {


                if (W == null) {
                    continue;
                }

                if (W.WD != null && W.WD.enabled) {
                    W.WD.LastCallCheck(Frame);
                }

                // Entries with fewer than four items get only the frame check. The rotation is a
                // full Euler vector, a single float used as the Y angle, or zero otherwise.
                if (iD.Count >= 4) {
                    Vector3 pos = (Vector3)iD[1];

                    Vector3 rot = Vector3.zero;
                    if (iD[2] is Vector3) {
                        rot = (Vector3)iD[2];
                    }
                    if (iD[2] is float) {
                        rot = new Vector3(0, (float)iD[2], 0);
                    }
                    int TypPredkosci = (int)iD[3];
                    Quaternion rotation = Quaternion.Euler(rot);

                    if (W.NIT != null && W.NIT.enabled) {
                        W.NIT.Set(pos, rotation, TypPredkosci);
                    }

                }
            }

        }
    }
}
