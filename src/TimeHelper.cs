/*
 * Counts whole seconds since DateTime's year-one origin and formats a count of seconds as a short
 * age string.
 */
using UnityEngine;
using System;
public class TimeHelper : ScriptableObject {

    //この世界が始まってから
    public static long TickSec() {
        // This is local time, not UTC.
        return DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
    }

    public static long TickSec(DateTime time){
        return time.Ticks / TimeSpan.TicksPerSecond;
    }

    public static string ShortTime(long time){
        // Units truncate: 59 gives "<1m", 7199 gives "1h", 90000 gives "1d"; negative counts give
        // "<1m".
        if(time < 60){
            return "<1m";
        }
        if(time < 3600){
            int m =Mathf.FloorToInt(time / 60); 
            return m + "m";
        }
        if(time < 86400){
            int h =Mathf.FloorToInt(time / 3600); 
            return h + "h";
        }
        int d =Mathf.FloorToInt(time / 86400); 
        return d + "d";
    }
}
