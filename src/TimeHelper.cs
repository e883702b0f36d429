using UnityEngine;
using System;
public class TimeHelper : ScriptableObject {

    //この世界が始まってから
    public static long TickSec() {
        // One tick is 100 ns, so 10,000,000 ticks make a second. This is local time, not UTC.
        return DateTime.Now.Ticks / 10000000;
    }

    public static long TickSec(DateTime time){
        return time.Ticks / 10000000;
    }

    /// <summary>
    /// Integer division floors: 3599 gives "59m", 7200 gives "2h", and 90000 gives "1d". Negative
    /// values give "&lt;1m".
    /// </summary>
    public static string ShortTime(long time){
        if(time < 60){
            return "<1m";
        }
        if(time < 3600){
            int m =(int)Mathf.FloorToInt(time / 60); 
            return m + "m";
        }
        if(time < 86400){
            int h =(int)Mathf.FloorToInt(time / 3600); 
            return h + "h";
        }
        int d =(int)Mathf.FloorToInt(time / 86400); 
        return d + "d";
    }
}
