/*
 * Time gives milliseconds from the getter's fixed origin to cTime.Now, because 10000 ticks make
 * one millisecond.
 */
using System;

using UnityEngine;

public class Utils
{
    public Utils()
    {
    }
    
    public static long Time
    {
        get
        {
            DateTime origin = new DateTime(1970, 1, 1);
            DateTime now = cTime.Now;
            long t = now.Ticks - origin.Ticks;
            return t / 10000L;
        }
    }

}
