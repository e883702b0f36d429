/*
 * Lazily creates one shared GameData the first time instance is read; it declares no other
 * members.
 */
using UnityEngine;

public class GameData {
    static GameData singleton;

    public static GameData instance {
        get {
            if(singleton == null) {
                singleton = new GameData();
            }
            return singleton;
        }
    }


}
