/*
 * Holds global settings: static flags fixed in code for IAP, ads and store builds, and per-run
 * flags on a lazily created singleton. The instance is built in memory with CreateInstance on
 * first access rather than loaded from an asset, so its flags start false in each run and are
 * shared by every caller of Instance.
 */
using UnityEngine;

public class GameSettings : ScriptableObject
{
	private static GameSettings _instance;
	
	public static bool IAPDebugForceEditorMode = false;
	public static bool IAPDebugModeMaster = false;
	
	public static string IAPAndroidKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	public static bool adShowOffline = true;

	/// <summary>
	/// adWhenSave gates the ad before a continue in GameOverState, and adBetweenLevels the ad after
	/// every levelBetweenAd failures.
	/// </summary>
	public static bool adWhenSave = true;
	public static bool adBetweenLevels = true;

    public static bool IsSamsungStore = false;
    public static bool IsPublicFreeStore = false;

    /// <summary>
    /// Gates the one-time debug check in GameLogic.Awake.
    /// </summary>
    private bool _hasStartedApplication = false;
    private bool _gameReplay = false;
    private bool _gameAdContinue = false;
    private bool _gameAdiOSLoad = false;
	private bool _isDebugMode = false;

	public static string app42Key = string.Empty;
	public static string app42Secret = string.Empty;

    public static GameSettings Instance {
        get {
            // Unity's null check also treats a destroyed instance as null, so a fresh one is
            // created in that case.
            if (_instance == null) {

				_instance = ScriptableObject.CreateInstance(typeof(GameSettings)) as GameSettings;

            }
            return _instance;
        }
    }

    public bool HasStartedApplication {
        get { return _hasStartedApplication; }
        set { _hasStartedApplication = value; }
    }

    public bool GameReplay {
        get { return _gameReplay; }
        set { _gameReplay = value; }
    }

    public bool GameAdContinue {
        get { return _gameAdContinue; }
        set { _gameAdContinue = value; }
    }
				
	public bool IsDebugMode {
		get { return _isDebugMode; }
		set { _isDebugMode = value; }
	}

    public bool GameAdiOSLoad {
        get { return _gameAdiOSLoad; }
        set { _gameAdiOSLoad = value; }
    }
				
}
