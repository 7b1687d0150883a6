/*
 * Keeps a singleton that signs the local user in through Unity's Social API and records the
 * outcome in isInitialized. Initialize starts the asynchronous authentication. Its callback,
 * onUserLogin, routes to OnInitialize or OnInitializeFailed, and these set or clear the flag.
 * reportAchievement forwards achievement progress to Social.ReportProgress and only logs whether
 * the report succeeded.
 */
using UnityEngine;

public class GameCenterLogic : ScriptableObject {
    private static GameCenterLogic _instance = null;

    public static GameCenterLogic Instance {
        get {
            // this is for safety if object is null.
            if (_instance == null) {
                _instance = ScriptableObject.CreateInstance(typeof(GameCenterLogic)) as GameCenterLogic;
            }
            return _instance;
        }
    }

    private bool _isInitialized;
    public bool isInitialized {
        get { return _isInitialized; }
        private set { _isInitialized = value; }
    }

    public void Initialize() {
        // isInitialized stays false until this callback runs with success, so any reads made
        // before then see false.
        Social.localUser.Authenticate(onUserLogin);
    }

    private void onUserLogin(bool _success, string _error) {
        if (_success == true) {
            Debug.Log("Sign-In Successfully");
            OnInitialize();
        } else {
            Debug.Log("Sign-In Failed with error " + _error);
            OnInitializeFailed(_error);
        }
    }

    private void OnInitialize() {
        Debug.Log("gc: init complete");
        isInitialized = true;
    }
    private void OnInitializeClose() {
        Debug.Log("gc: init logout");
        isInitialized = false;
    }

    private void OnInitializeFailed(string error) {
        Debug.Log("gc: init error: " + error);
        isInitialized = false;
    }

    public void reportAchievement(string id, float percent) {
        // The float percent widens to the double that ReportProgress takes, and the success result
        // is only logged, never stored.
        Social.ReportProgress(id, percent, (bool success) => Debug.Log("gc: achievement " + id + " reported: " + success));
    }
}
