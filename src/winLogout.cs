/*
 * Closes itself after the delay sent in Da[2], given in milliseconds and turned into seconds for
 * Close, so 2500 becomes 2.5.
 */
using System.Collections;
public class winLogout : WIN
{
    public override void Open(ArrayList D)
    {
        int time_msec = (int)D[2];
        float time = time_msec / 1000f;
        Close(time);
    }
}
