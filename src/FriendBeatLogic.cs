/*
 * Keeps one shared instance, created through ScriptableObject.CreateInstance the first time
 * Instance is read and again whenever the held reference compares equal to null.
 */
using UnityEngine;

public class FriendBeatLogic : ScriptableObject {

    private static FriendBeatLogic _instance = null;

    public static FriendBeatLogic Instance {
        get {
            // this is for safety if object is null.
            if (_instance == null) {
                // Unity's overloaded equality treats a destroyed object as null, so a destroyed
                // instance is replaced by a fresh one here.
                _instance = ScriptableObject.CreateInstance(typeof(FriendBeatLogic)) as FriendBeatLogic;
            }
            return _instance;
        }
    }

    public void Initialize() {
    }


    public void UpdateMyPosition(int score) {
    }
}
