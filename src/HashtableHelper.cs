/*
 * Parses text into a Hashtable: line breaks and tabs are stripped, the text is split into pairs by
 * delimline, and each pair is split by delimval.
 */
using UnityEngine;
using System.Collections;

public class HashtableHelper : ScriptableObject {

    public static Hashtable ParseStrToTable(string text, char delimline = '\x7D', char delimval = '\x7B') {
        Hashtable h = new Hashtable();

        text = text.Replace("\r",string.Empty).Replace("\n",string.Empty).Replace("\t",string.Empty);
        string[] strs =  text.Split(delimline);

        if (strs.Length == 0) {
            return h;
        }

        foreach(string s in strs){
            string[] strh = s.Split(delimval);
            // Pairs that split into anything but two parts are dropped; a repeated key keeps its
            // last value.
            if(strh.Length == 2){
                h[strh[0]] = strh[1];
            }
        }
        return h;
    }
}
