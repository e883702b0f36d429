/*
 * A static Kindle flag that AdmobBanner reads to choose its Kindle ad unit.
 */
using UnityEngine;

public class ReleaseController : ScriptableObject {
    public static bool Kindle = false;
}
