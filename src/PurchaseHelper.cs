/*
 * Static purchase facade: init only flips a one-time flag, GetItemCount returns 0 for every key,
 * and the other methods have empty bodies.
 */
using UnityEngine;

public class PurchaseHelper : ScriptableObject {
    public static bool _init = false;
    public static void init() {
        if(_init == true){ return; }
        _init = true;
    }

    public static void ShowItemView() {
    }

    public static int GetItemCount(string key) {
        return 0;
    }

    public static void SetItemCount(string key, int value){
    }

    public static void AddItemCount(string key, int value) {
    }
}
