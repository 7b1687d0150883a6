/*
 * Central game controller that holds the state machine, every screen, the level blocks and the
 * rocket and cluster lists. Awake finds and hides each screen, gathers the child LevelBlocks and
 * saves or restores the current level through PlayerPrefs. The Start coroutine then initializes
 * the singletons and prewarms pooled objects one per frame, and only afterwards creates the state
 * machine in GameRestartState. Update runs the base Update only while no reset is pending. States
 * call back into the Show and Hide methods, which keep screenCurrent on the visible screen, and
 * into SetActiveRocket, which after a delay respawns spent rockets and focuses the next usable
 * one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameLogic : AbstractStateMachineHolder
{
	public AudioSource intro;
	
	public LevelBlock blockActive;
	public LevelBlock[] blockList;

    /// <summary>
    /// Backing field for activeRocket; assign through the property so the focus flags move with it.
    /// </summary>
    private IRocket _rocketActive;

    public List<IRocket> rocketList;
	public List<Cluster> clusterList;

	/// <summary>
	/// Set by GamePlayState when the timer runs out; GameOverState counts it toward ads, and
	/// GameRestartState and the continue paths clear it.
	/// </summary>
	public bool failedGame = false;
	public bool purchaseContinueGame = false;
	public bool skipNextBackgroundPlate = false;

	/// <summary>
	/// Running score; a nonzero Inspector value at first launch turns on debug mode in Awake, and
	/// GameRestartState overwrites it unless debug mode is on.
	/// </summary>
	public int rocketHits = 0;
	/// <summary>
	/// Counts failed plays; GameOverState flags an ad when it becomes a multiple of levelBetweenAd.
	/// </summary>
	public int rocketAdLevel = 0;
	public int levelBetweenAd = 0;
	public int numOfReplays = 0;
	public int rocketDebugLevel = 0;
	/// <summary>
	/// True while ResetGame waits for the current screen's out-transition, so Update skips the
	/// state machine until GameRestartState is installed.
	/// </summary>
	private bool blockEngine = false;
	
	public IScreens screenHome;
	public ScreenHUD screenHUD;
    public IScreens screenAD;
    public IScreens screenADEnd;
    public IScreens screenScore;
	public IScreens screenPause;
	public IScreens screenComplete;
	public IScreens screenMaster;
	/// <summary>
	/// Screen last shown through showScreen, or null after a Hide method or reset; GamePlayState
	/// compares it with screenPause to freeze the timer.
	/// </summary>
	public IScreens screenCurrent;
	public ScreenBuyBlock screenBuyBlock;
    public IScreens screenLevelUp;

    public int rocketLimit = 99;
	public float clusterDelay = 0.4f;
	public float rocketDelay = 1.3f;
	public float rocketMoveSpeedDefault = 1.0f;
    public float rocketReleaseSpeedRelease = 0.5f;
    public float rocketReleaseSpeedMultiplier = 1.5f;

    public float splineWidth = 0.3f;
    public float splineAntiAliasing = 0.4f;
    public Color splineColor = new Color (194 / 255f, 186 / 255f, 157 / 255f);

	public Color backgroundColor = new Color (58 / 255f, 58 / 255f, 58 / 255f);

	public BackgroundManagerScript BGManager;
	public AZAnalyticsManagerScript AZAnalytics;

	public int rocketSprite;
	/// <summary>
	/// Current state's ToString, or "None" until Start has created the state machine.
	/// </summary>
	public string state {
		get { return statemachine != null && statemachine.currentState != null ? statemachine.currentState.ToString () : "None"; }
	}

	public float rocketActivationDelay = 0.4f;

	/// <summary>
	/// Index into blockList of the level being played; CheckGameComplete treats blockList.Length as
	/// the end.
	/// </summary>
	public int currentLevel = 0;

	/// <summary>
	/// When set, GamePlayState ends the level without counting it as a success or a failure.
	/// </summary>
	public bool restartingLevel = false;
	public int shouldHaveClosedAllAdsTotal = 0;
	public int shouldHaveClosedAllAdsCurrentTime = 0;

	static int getSDKInt(){
		using (var version = new AndroidJavaClass ("android.os.Build$VERSION")) {
			return version.GetStatic<int> ("SDK_INT");
		}
	}

	private void Awake ()
	{
		
        BaseService._instance.ShowCrossAds ();
        int maxFPS = 60;
        Debug.Log ("Set FPS : " + maxFPS);
        Application.targetFrameRate = maxFPS;

		// Debug mode is only decided before HasStartedApplication is set: a nonzero rocketHits or
		// rocketDebugLevel from the Inspector enables it.
		if (!GameSettings.Instance.HasStartedApplication) {
			if (rocketHits > 0 || rocketDebugLevel > 0) {
				Debug.Log ("### DEBUG MODE");
				GameSettings.Instance.IsDebugMode = true;
			}
		}
			
		// Each screen is looked up by type in the scene, and all of them must exist because the
		// calls below use them without null checks.
		screenHome = FindObjectOfType (typeof(ScreenHome)) as ScreenHome;
		screenHUD = FindObjectOfType (typeof(ScreenHUD)) as ScreenHUD;
		screenAD = FindObjectOfType (typeof(ScreenAD)) as ScreenAD;
		screenADEnd = FindObjectOfType (typeof(ScreenADEnd)) as ScreenADEnd;
		screenScore = FindObjectOfType (typeof(ScreenScore)) as ScreenScore;
        screenPause = FindObjectOfType (typeof(ScreenPause)) as ScreenPause;
        screenComplete = FindObjectOfType (typeof(ScreenComplete)) as ScreenComplete;
		screenMaster = FindObjectOfType (typeof(ScreenMaster)) as ScreenMaster;
		screenBuyBlock = FindObjectOfType (typeof(ScreenBuyBlock)) as ScreenBuyBlock;
        screenLevelUp = FindObjectOfType (typeof(ScreenLevelUp)) as ScreenLevelUp;

		// Every screen is hidden up front so none is visible before a state shows one.
		screenHome.HideFirst ();
		screenHUD.HideFirst ();
		screenAD.HideFirst ();
		screenADEnd.HideFirst ();
		screenScore.HideFirst ();
        screenPause.HideFirst ();
        screenComplete.HideFirst ();
		screenMaster.HideFirst ();
		screenBuyBlock.HideFirst ();
        screenLevelUp.HideFirst ();

		// Blocks come back in hierarchy order, and currentLevel indexes into this array.
		blockList = this.GetComponentsInChildren<LevelBlock> ();
		
		foreach( LevelBlock block in blockList )
		{
			block.CalculateDistance ();
			block.Disable ();
		}

		if (AZAnalytics == null) {
			AZAnalytics = FindObjectOfType<AZAnalyticsManagerScript> ();
		}
		if (AZAnalytics != null) {
			AZAnalytics.SendStartEvent ();
		} else {
			Debug.Log ("AZAnalytics failed to be set");
		}

		// Example: an Inspector value of 3 is stored as LEVEL_CURRENT and used; 0 loads the saved
		// value, which is 0 when nothing was stored.
		if (currentLevel != 0) {
			PlayerPrefs.SetInt ("LEVEL_CURRENT", currentLevel);
		} else {
			currentLevel = PlayerPrefs.GetInt ("LEVEL_CURRENT");
		}

	}


	/// <summary>
	/// The singletons initialize in the first frame, and each pool warm-up then runs in its own
	/// frame to spread the cost. The state machine is created only after all of them, so
	/// statemachine stays null and state reports "None" until then.
	/// </summary>
	IEnumerator Start ()
	{
		FriendBeatLogic.Instance.Initialize ();
		SocialLogic.Instance.Initialize ();		
		LeadboardList.Instance.Initialize ();
		GameCenterLogic.Instance.Initialize ();
		AchievementLogic.Instance.Initialize ();

		// Offline achievements are sent six seconds later, after the singletons above have
		// initialized.
		StartCoroutine (DelaySendAchievementsOffline ());

		HelperUtil.UpdateAdIndex ();

		// LANGUAGE holds the saved choice, or "none" when nothing is stored; without one, the
		// system language picks Swedish or English.
		string selLang = PlayerPrefs.GetString ("LANGUAGE", "none");
		string lang = string.Empty;
		if (selLang != "none") {
			if (selLang != "Swedish"|| selLang != "English") {
				lang = selLang;
			}else{
				if (Application.systemLanguage == SystemLanguage.Swedish) {
					lang = "Swedish";
				}else{
					lang = "English";
				}
			}
		}else{
			if (Application.systemLanguage == SystemLanguage.Swedish) {
				lang = "Swedish";
			}else{
				lang = "English";
			}
		}

		lang = "English";

		ChangeLanguage.setLangauge(lang);

		// The lists are created here rather than in Awake, so they are null until Start reaches
		// this point.
		rocketList = new List<IRocket> ();
		clusterList = new List<Cluster> ();

		yield return null;
		// One warm-up per frame; a key is repeated with a different third argument.
		ResourcePool.Warmup("Cluster 0", 5, 0);
		yield return null;
		ResourcePool.Warmup("Cluster 0", 5, 5);
		yield return null;
		ResourcePool.Warmup("Cluster 1", 5, 0);
		yield return null;
		ResourcePool.Warmup("Cluster 1", 5, 5);
		yield return null;
		ResourcePool.Warmup("Cluster 2", 5, 0);
		yield return null;
		ResourcePool.Warmup("Cluster 2", 5, 5);
		yield return null;
		ResourcePool.Warmup("Cluster 3", 5, 0);
		yield return null;
		ResourcePool.Warmup("Cluster 3", 5, 5);
		yield return null;
		ResourcePool.Warmup("TextCluster", 15, 0);
		yield return null;
		ResourcePool.Warmup("TextClusterMulti", 15, 0);
		yield return null;
		ResourcePool.Warmup("Rocket Double", 5, 0);
		yield return null;
		ResourcePool.Warmup("Rocket Tripple", 5, 0);
		yield return null;
		ResourcePool.Warmup("Cluster Explosion 1", 5, 0);
		yield return null;
		ResourcePool.Warmup("Cluster Explosion 1", 5, 5);
		yield return null;
		ResourcePool.Warmup("Cluster Explosion 2", 5, 0);
		yield return null;
		ResourcePool.Warmup("Cluster Explosion 2", 5, 5);
		yield return null;
		ResourcePool.Warmup("Cluster Explosion 3", 5, 0);
		yield return null;
		ResourcePool.Warmup("Cluster Explosion 3", 5, 5);
		yield return null;
		ResourcePool.Warmup("Cluster Explosion Letter2", 15, 5);
		yield return null;
		ResourcePool.Warmup("Cluster Explosion Letter3", 15, 5);
		yield return null;
		ResourcePool.Warmup("Cluster Explosion WordReveal", 15, 5);
		yield return null;
		ResourcePool.Warmup("Rocket", 5, 0);
		yield return null;
		ResourcePool.Warmup("Rocket", 5, 5);
		yield return null;
		ResourcePool.Warmup("Rocket", 5, 10);
		yield return null;
		ResourcePool.Warmup("Rocket", 5, 15);
		yield return null;
		ResourcePool.Warmup("Rocket Trail", 5, 0);
		yield return null;
		ResourcePool.Warmup("Rocket Trail", 5, 5);
		yield return null;
		ResourcePool.Warmup("Rocket Trail", 5, 10);
		yield return null;
		ResourcePool.Warmup("Rocket Trail", 5, 15);
		yield return null;
			
		// The first state hides the HUD and score screen, loads the score, then moves on to
		// GameBootState.
		statemachine = new StateMachine ();
		statemachine.ChangeState (new GameRestartState (this));

		// A GameObject named BackgroundManager must exist in the scene, since Find returns null
		// otherwise and GetComponent would throw.
		BGManager = GameObject.Find ("BackgroundManager").GetComponent<BackgroundManagerScript> ();

		BGManager.InitiateBG ();
		rocketMoveSpeedDefault = MasterIndexUtil.GameSpeed ();

		yield return new WaitForSeconds (1.0f);
	}

	IEnumerator LoadFirstBanner(){
		yield return new WaitForSeconds (5.0f);
	}

	IEnumerator DelaySendAchievementsOffline(){
		yield return new WaitForSeconds (6f);
		AchievementLogic.Instance.SendOfflineAchievements ();
	}

	
	/// <summary>
	/// Only valid while the current state is GameLevelBeginState; any other state makes the cast
	/// yield null and the assignment throw.
	/// </summary>
	public void PushGameLevelBegin ()
	{
		GameLevelBeginState state = statemachine.currentState as GameLevelBeginState; 
		state.isCreatedAllCompleted = true;
	}
	
	/// <summary>
	/// Resets currentLevel to zero, freezes the state machine and hides the current screen, which
	/// must not be null here; ResetGameDelay finishes the reset.
	/// </summary>
	public void ResetGame (bool showMasterWindow)
	{
		Debug.Log ("reset");
		currentLevel = 0;
		
		blockEngine = true;
		screenCurrent.Hide ();
		
		StartCoroutine (ResetGameDelay (showMasterWindow));
	}
	
	IEnumerator ResetGameDelay (bool showMasterWindow)
	{
		// Polls once per frame until the hidden screen finishes its out-transition.
		while (screenCurrent != null && screenCurrent.OutTransition ())
		{
			yield return null;
		}
		
		Debug.Log ("reset complete");
		statemachine.ChangeState (new GameRestartState (this));
		// Cleared so ShowHomeScreen and showScreen find no current screen to compare or hide.
		screenCurrent = null;
		
		// The engine is unblocked only after the new state is in place, so Update never runs the
		// old state after a reset.
		blockEngine = false;
		
		if (showMasterWindow)
		{
			ShowMaster ();
		}
		else
		{
			ShowHomeScreen ();
		}
	}
    
    public override void Update ()
	{
		if (!blockEngine)
		{
			base.Update ();
		}
	}
	
	public bool CheckGameComplete ()
	{
		// Example: with 5 blocks, levels 0 to 4 are playable and currentLevel 5 means the game is
		// complete.
		return currentLevel >= blockList.Length;
	}

	public void SetActiveRocket( bool isFirstrocket=false  )
	{
		// The first rocket is focused after 0.1 s, later ones after rocketActivationDelay, 0.4 s
		// by default.
		var delay = isFirstrocket ? 0.1f : rocketActivationDelay;
		StartCoroutine (SetActiveRocketDelay(delay));
	}
	
	IEnumerator SetActiveRocketDelay( float delay )
	{
		
		yield return new WaitForSeconds (delay);
		// When every rocket has isFinished set, all of them are respawned before one is picked; an
		// empty list also counts as all fired.
		var allRocketsFired = true;

		for (var i = 0; i < this.rocketList.Count; i++) {
			if (!this.rocketList [i].isFinished) {
				allRocketsFired = false;
			}
		}

		if (allRocketsFired) {
			respawnRockets ();
		}

		// Picks the first rocket that is neither finished nor a child; if none qualifies,
		// activeRocket stays as it was.
		for (var i = 0; i < this.rocketList.Count; i++) {
			var newRocket = this.rocketList [i];
			if (newRocket == null)
				continue;
			if (newRocket.isFinished || newRocket.isChild) 
				continue;
			this.activeRocket = newRocket;
			break;
		}
		
	}

    /// <summary>
    /// A change of rocket clears isFocused on the old one and sets isFocused and
    /// isInteractionEnabled on the new one; assigning the same rocket does nothing, and null only
    /// unfocuses the old one.
    /// </summary>
    public IRocket activeRocket {
        get { return _rocketActive; }
        set {
            if (_rocketActive != value) {
                if (_rocketActive != null)
                    _rocketActive.isFocused = false;
                _rocketActive = value;
                if (_rocketActive != null) {
                    _rocketActive.isFocused = true;
                    _rocketActive.isInteractionEnabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Clears the finished, released and collided flags on every rocket and reboots it; ReBoot gets
    /// true when the list holds a single rocket.
    /// </summary>
    public void respawnRockets()
    {
        for (int i = 0; i < this.rocketList.Count; i++)
        {
            rocketList[i].isFinished = false;
            rocketList[i].isReleased = false;
            rocketList[i].isCollided = false;
            rocketList[i].ReBoot(rocketList.Count == 1);
        }
    }
	
	/// <summary>
	/// In the editor, draws a green wire box the size of the main camera's orthographic view at
	/// this object's position.
	/// </summary>
	public void OnDrawGizmos ()
	{
		Gizmos.color = Color.green;
		var cameraY = Camera.main.orthographicSize * 2.0f;
		var cameraX = cameraY * Camera.main.aspect;
		
		Gizmos.DrawWireCube (this.transform.position, new Vector3 (cameraX, cameraY, 0.0f));
	}
	
#region Actions

	/// <summary>
	/// The previous screen is hidden unless it is the same screen or the ad screen, which is left
	/// for HideAD to hide.
	/// </summary>
	void showScreen(IScreens screen) {
		if (screenCurrent != null && screenCurrent != screen && screenCurrent != screenAD) {
			screenCurrent.Hide();
		}
		screenCurrent = screen;
		screenCurrent.Show();
	}

	public void ShowHomeScreen ()
	{
		// Skipped when home is already current, so it is not shown twice.
		if (screenCurrent != screenHome)
		{
			showScreen (screenHome);
		}
	}
	
	public void HideHomeScreen ()
	{
		screenHome.Hide ();
		// Clearing screenCurrent leaves the next showScreen call nothing to hide.
		screenCurrent = null;
	}
	
	public void ShowHUD ()
	{
		showScreen (screenHUD);
	}
	
	public void HideHUD ()
	{
		// In debug mode the HUD stays up and screenCurrent is kept.
		if (!GameSettings.Instance.IsDebugMode)
		{
			screenHUD.Hide ();
			screenCurrent = null;
		}
	}
	
	public void ShowMaster ()
	{
		// Shown directly without becoming screenCurrent, so the current screen is neither replaced
		// nor hidden.
		screenMaster.Show ();
	}
	
	public void ShowScore ()
	{
		showScreen (screenScore);
	}
	
	public void HideScore ()
	{
		screenScore.Hide ();
		screenCurrent = null;
	}

	public void ShowComplete ()
	{
		showScreen (screenComplete);
	}
	
	
	public void ShowAD()
	{
		showScreen(this.screenAD);

	}
	
	public void HideAD()
	{
		// Like HideLevelUp, this leaves screenCurrent unchanged.
		this.screenAD.Hide();
	}

	public void ShowADEnd(){
		showScreen(screenADEnd);
	}


	public void ShowPause()
	{
		showScreen(screenPause);
	}

    public void ShowLevelUp()
    {
        showScreen(screenLevelUp);
    }

    public void HideLevelUp()
    {
        screenLevelUp.Hide();
    }

	public void TriggerRocket()
	{
		GamePlayState state = statemachine.currentState as GamePlayState;
		
		// The tap is ignored outside GamePlayState, or when the active rocket is missing, already
		// released, not interactive or its Renderer on gameObject1 is not visible.
		if (state != null && activeRocket != null && !activeRocket.isReleased && activeRocket.isInteractionEnabled && activeRocket.gameObject1.GetComponent<Renderer>().isVisible)
		{
			activeRocket.Release();
		}
	}

	public void UpdateHUD()
	{
		this.screenHUD.UpdateHits ();
	}
	
#endregion

    public void OnLevelClearup()
    {
        Debug.Log("clearup some stuff");
    }
}
