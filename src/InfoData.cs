/*
 * Plain holder for three public fields, dispad, appver and os, with no behaviour.
 */
using UnityEngine;

public class InfoData {
    public int dispad;
    public string appver;
    public string os;
}
