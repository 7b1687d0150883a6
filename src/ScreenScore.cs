/*
 * Drives the end-of-run score screen. Show records the reached level in PlayerPrefs under
 * LEVEL_CURRENT, fills the level and feedback labels, fades them in and, after a delay, starts
 * listening for the Android back key. Hide fades everything out and deactivates the object.
 * Buttons and TV remote input set _screenIndex to a result code (1 restart, 2 continue saved, 4
 * rewarded video finished), exposed through ScreenIndex. The side menu opens by sliding this whole
 * object left with iTween, and clickBlock keeps taps out while that slide or the show transition
 * runs.
 */
using UnityEngine;
using System.Collections;

public class ScreenScore : MonoBehaviour, IScreens
{

    public GameObject btnContinue;
    public GameObject _panelGetPremium;
    public GameObject _imgArrow;
    public ScreenSideMenu bgMenu;
    public GameObject widgetDefault;
    public GameObject[] startBg;
    public ScreenSideMenu sideMenu;
    public UILabel[] txtScore;
    public UILabel[] txtInfo;
    public UILabel[] txtInfoNewBest;
    public UIWidget btnMenuOverlay;
    public UIGrid gridMainButtons;

    /// <summary>
    /// Working copies of the first entry of each public array, picked in Awake; the rest of the
    /// class uses these rather than the arrays.
    /// </summary>
    private GameObject _startBg;
    private UILabel _txtScore;
    private UILabel _txtInfo;
    private UILabel _txtInfoNewBest;
    private ScreenMaster _sm;

    /// <summary>
    /// clickBlock gates ClickMenu and PlayRestart; isButtonContinueEnabled records whether the
    /// continue button was shown, which also decides whether TV d-pad moves may select it.
    /// </summary>
    protected bool inTransition, outTransition, clickBlock, hasSavedScore, hasBeatScore, isButtonContinueEnabled;
    protected int _screenIndex;
    protected GameLogic logic;
    /// <summary>
    /// Negative x the screen slides to when the menu opens, set once in Start to minus the start
    /// background width, never below -900.
    /// </summary>
    int sideMenuMovePosition;
    /// <summary>
    /// Last whole values seen by updateNumbers1 and updateNumbers2; ShowNow resets both to -1 so
    /// the next value, even 0, counts as a change.
    /// </summary>
    int updateNumbersCounter1 = 0, updateNumbersCounter2 = 0;
    /// <summary>
    /// TV remote selection: 0 picks restart, 1 picks continue.
    /// </summary>
    int indexTVIndex = 0;

    public GameObject RocketMenu;
    public HighScoreParticleScript highScoreParticle;
    /// <summary>
    /// isSaving stays true from SaveScore until ScoreSaved, so a second tap cannot post the score
    /// twice while one post is pending.
    /// </summary>
    bool isMenuOpen = false, isSaving = false,  keepHighscoreHidden=false;
	float inactiveAlpha = 0.25f;

	// Return flag: true if screen is in "show" transition
	public bool InTransition()
	{
		return inTransition;
	}

	// Return flag: true if screen is in "hide" transition
	public bool OutTransition()
	{
		return outTransition;
	}

	// Return flag: true if screen is visible & active
	public bool IsActive()
	{
		return gameObject.activeInHierarchy;
	}

	/// <summary>
	/// Yields one frame, then measures the start background. Example: a width of 600 gives a slide
	/// target of -600 and a side menu width of 600; a width of 1200 is clamped to -900 and 900. The
	/// menu background is then placed at half that width and 960 up.
	/// </summary>
	IEnumerator Start(){
		yield return null;

		sideMenuMovePosition-=_startBg.GetComponent<UIWidget>().width;

		if(sideMenuMovePosition < -900){
			sideMenuMovePosition=-900;
		}

		sideMenu.setWidth(sideMenuMovePosition*-1);

		float sideXpos =(_startBg.GetComponent<UIWidget>().width/2f);
		float sideYpos = 960;
		bgMenu.gameObject.transform.localPosition = new Vector3(sideXpos, sideYpos, 0);
        
	}
	/// <summary>
	/// Resources.FindObjectsOfTypeAll also returns inactive objects, so an inactive ScreenMaster is
	/// still found; if none exists at all, indexing [0] throws.
	/// </summary>
	void Awake()
	{
		logic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
        _sm = Resources.FindObjectsOfTypeAll(typeof(ScreenMaster))[0] as ScreenMaster;
        
        _startBg = startBg[0];
		_txtScore = txtScore[0];
		_txtInfo = txtInfo[0];
		_txtInfoNewBest = txtInfoNewBest[0];
		widgetDefault.SetActive(true);
		// Swipes reported by the side menu open or close this screen's menu through SwipeMenu.
		bgMenu.onCloseMenu += SwipeMenu;
		btnMenuOverlay.gameObject.SetActive(false);

		// Both handlers run on every language change, so the feedback line is re-picked in the new
		// language; they are added here and removed in OnDestroy.
		I2.Loc.LocalizationManager.OnLocalizeEvent += SetFeedback;

		I2.Loc.LocalizationManager.OnLocalizeEvent += UpdateTexts;
	}

	void OnDestroy()
	{
		I2.Loc.LocalizationManager.OnLocalizeEvent -= SetFeedback;
		I2.Loc.LocalizationManager.OnLocalizeEvent -= UpdateTexts;
	}

	/// <summary>
	/// Picks one of five equally likely cases: 0 and 1 (two in five) show the ads line, 2 shows the
	/// save line only when allowSave passes, and 3, 4 or a refused 2 fall through to a phrase
	/// chosen by hit count.
	/// </summary>
	void SetFeedback()
	{


        int randNum = UnityEngine.Random.Range(0, 5);
        switch (randNum)
        {
            case 0:
            case 1:
                _txtInfo.text = I2.Loc.LocalizationManager.GetTermTranslation("score_feedback_ads");
                return;
            case 2:
                if (allowSave())
                {
                    _txtInfo.text = I2.Loc.LocalizationManager.GetTermTranslation("score_feedback_save");
                    return;
                }
                break;

        }
        // Example: if GetIndex maps the hit count to 2 and randPhrase is 3, the term read is
        // score_feedback_2_3; the int form of Random.Range excludes 5, so phrases run 0 to 4.
        int index = MasterIndexUtil.GetIndex(logic.rocketHits);
        int randPhrase = UnityEngine.Random.Range(0, 5);

        _txtInfo.text = I2.Loc.LocalizationManager.GetTermTranslation("score_feedback_" + index + "_" + randPhrase);



    }
    void UpdateTexts()
    {
	}


	// Show this screen
	public void Show()
	{
		// Clears the per-result flags so each result is judged afresh, and _screenIndex goes back
		// to 0 until a button sets another code.
		gameObject.SetActive(true);

        hasSavedScore = false;
        hasBeatScore=false;

		_screenIndex = 0;
		StartCoroutine(ShowNow());
	}

	// Real "show", called by routine from Show() above
	protected virtual IEnumerator ShowNow()
	{
		inTransition = true; clickBlock = false;

		int scoreTop = 0;

		// Continue is offered only on the first show since PlayRestart last zeroed numOfReplays
		// and only when AdsController reports an ad loaded; the increment right after hides it on
		// a second show without a restart.
		btnContinue.SetActive(isButtonContinueEnabled = logic.numOfReplays == 0 && AdsController.instance.IsLoaded());
		indexTVIndex = 0;
		logic.numOfReplays++;
		scoreTop=PlayerPrefs.GetInt("LEVEL_CURRENT", 0);
        
        Debug.Log(logic.currentLevel+" | "+ scoreTop);
        // Example: stored 3 and currentLevel 5 is a new best, so 4 is stored and "Level 6" is
        // shown. Stored 4 and currentLevel 5 stores 4 again with no new best. currentLevel 4 and
        // stored 4 takes the else branch, writes nothing and shows "Level 5".
        if (logic.currentLevel > scoreTop)
        {
            // That stored value stands for the level above it, so reaching that level again is no
            // new record; with nothing stored yet, any level past the first is one.
            hasBeatScore = logic.currentLevel - 1 > PlayerPrefs.GetInt("LEVEL_CURRENT", -1);
            scoreTop = logic.currentLevel;
            Debug.Log("SAVE "+(logic.currentLevel-1));
            PlayerPrefs.SetInt ("LEVEL_CURRENT", logic.currentLevel-1);
        }
        else
        {
            hasBeatScore = false;
            // Marking the score as saved here makes ConnectFacebook load the leaderboard instead
            // of posting.
            hasSavedScore = true;
        }

		int actualLevelNum = scoreTop + 1;
		_txtScore.text = "Level " + actualLevelNum;
		_txtInfo.text = string.Empty;
		// SetFeedback runs after LEVEL_CURRENT may have been rewritten, so allowSave compares
		// against the new value.
		SetFeedback();
        UpdateTexts();

        BaseService._instance.ShowAds(ignoreTimer: false, rocketFail: true, isLevelChange: false);

		updateNumbersCounter2 = -1; updateNumbersCounter1=updateNumbersCounter2;

		// A new best fades in the score and the new-best label, fires the particles and hides the
		// active block's plate with alpha 0; PlayRestart and PlayContinueComplete set that alpha
		// back to 1.
		if(hasBeatScore){
			_txtScore.FadeIn(0.3f);
            _txtInfoNewBest.FadeIn(0.3f, 0.3f);
            highScoreParticle.TriggerParticles();
            logic.blockActive.bgPlate.sprite.alpha = 0;
		}else{
			_txtScore.FadeIn(0.5f);
			_txtInfo.FadeIn(0.5f, 0.5f);
		}
		_imgArrow.GetComponentInChildren<UISprite>().spriteName = "g_home-arrow-"+PlayerPrefs.GetInt("rocketSprite");
    

		// Clicks are accepted 0.6 s in, but the back key is hooked only at 0.9 s. If the object is
		// deactivated first, Unity stops this coroutine and the handler is never added.
		yield return new WaitForSeconds(0.3f);
		yield return new WaitForSeconds(0.3f);
		clickBlock = false;
		inTransition = false;
		yield return new WaitForSeconds(0.3f);
		gameObject.GetComponent<AndroidBack>().OnTrigger+=OnAndroidBackTrigger;
	}

    /// <summary>
    /// True only outside master mode, with an active block, at a nonzero level above LEVEL_CURRENT
    /// (default 0), after a failed game that is not complete. When ShowNow has just stored
    /// currentLevel - 1, the level test passes; when ShowNow wrote nothing, it fails.
    /// </summary>
    private bool allowSave()
    {
        if (PlayerPrefs.GetInt("MASTERMODE", 0) != 0)
        {
            return false;
        }
        if (logic.blockActive == null)
        {
            return false;
        }

        int scoreTop = PlayerPrefs.GetInt("LEVEL_CURRENT");
        int level = logic.currentLevel;
        
        bool hasActualProgress = level > scoreTop;

        return hasActualProgress && logic.currentLevel != 0 && logic.failedGame && !logic.CheckGameComplete();
    }

    /// <summary>
    /// Writes the score label only when the whole part of val changes. Example: 2.3 then 2.9 writes
    /// "2" once, since the cast truncates toward zero.
    /// </summary>
    void updateNumbers1(float val)
    {
        int intVal = (int)val;
        if (intVal != updateNumbersCounter1)
        {
            updateNumbersCounter1 = intVal;
            _txtScore.text = string.Empty + intVal;
        }
        
    }
    /// <summary>
    /// Tracks the whole value like updateNumbers1 but writes no label.
    /// </summary>
    void updateNumbers2(float val)
    {
        int intVal = (int)val;
        if (intVal != updateNumbersCounter2)
        {
            updateNumbersCounter2 = intVal;
        }
    }

	// Hide this screen
	public void HideFirst()
	{
		_txtScore.text = "0";

		// At the end of HideNow, outTransition is still true and the 0.4 s fades have already run,
		// so these instant fades are skipped; a direct call hides the labels at once.
		if(!outTransition){
			_txtInfo.FadeOut(0f, 0f);
			_txtInfoNewBest.FadeOut(0f, 0f);
            
		}

		_screenIndex = 0;outTransition = false;
		// Removing a handler that ShowNow never added is a no-op. Deactivating also stops any
		// coroutine still running on this object.
		gameObject.GetComponent<AndroidBack>().OnTrigger-=OnAndroidBackTrigger;
		gameObject.SetActive(false);
	}

	// Hide this screen
	public void Hide()
	{
		StartCoroutine(HideNow());
	}
	
	protected virtual IEnumerator HideNow()
	{
		// The close goes through ClickMenu's own guards, which return early while clickBlock or
		// inTransition is set or the rocket menu is shown.
		if(isMenuOpen){
			ClickMenu();
		}

		// clickBlock keeps PlayRestart and ClickMenu from acting during the fade.
		outTransition = true; clickBlock = true;
		gameObject.GetComponent<AndroidBack>().OnTrigger-=OnAndroidBackTrigger;

		float fadeTime = 0.4f;
		_txtInfo.FadeOut(fadeTime, 0f);
		_txtInfoNewBest.FadeOut(fadeTime, 0f);
		_txtScore.FadeOut(fadeTime, 0f);
		yield return new WaitForSeconds(fadeTime + 0.1f);

		if (!GameSettings.Instance.GameAdContinue)
		{
			GameLogic gameLogic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
			gameLogic.HideAD();
		}
		
		
		HideFirst();
	}

	// Return screen index
	public int ScreenIndex()
	{
		return _screenIndex;
	}


	/// <summary>
	/// Toggles only when the requested state differs from isMenuOpen: doClose true closes an open
	/// menu, false opens a closed one, and every other combination does nothing.
	/// </summary>
	public void SwipeMenu(bool doClose){
		if(doClose && isMenuOpen){
			ClickMenu();
		}else if(!doClose && !isMenuOpen){
			ClickMenu();
		}
	}
	/// <summary>
	/// Slides this object along local x with iTween, to sideMenuMovePosition to reveal the menu or
	/// back to 0 to hide it. clickBlock stays set until ClickMenuComplete, so taps during the 0.5 s
	/// move are ignored. Nothing happens while the rocket menu is active.
	/// </summary>
	public void ClickMenu()           // (button) "menu"
	{

		if(!RocketMenu.activeSelf){
			if(inTransition || clickBlock){
				return;
			}

			clickBlock = true;

			int posX;

			if(isMenuOpen){
				posX = 0;
				isMenuOpen = false;

				// On close the overlay drops to depth -10 but stays active until the slide
				// finishes, when ClickMenuComplete deactivates it.
				btnMenuOverlay.depth = -10;
				bgMenu.MenuDisable();
			}else{
				posX = sideMenuMovePosition;
				isMenuOpen = true;
				btnMenuOverlay.depth = 100;
				btnMenuOverlay.gameObject.SetActive(true);

				// BeforeOpen refreshes the menu's buttons before MenuEnable lets them take clicks.
				StartCoroutine(bgMenu.BeforeOpen());
				bgMenu.MenuEnable();
				
			}
			
			iTween.MoveTo(gameObject, iTween.Hash(
				"islocal", true,
				"x", posX, "time", 0.5f,
				"easetype", "easeInOutQuad",
				"oncomplete", "ClickMenuComplete",
				"oncompletetarget", gameObject
				));
		}
	}
	/// <summary>
	/// iTween calls this through the "oncomplete" string in ClickMenu, so renaming it silently
	/// stops the unblock.
	/// </summary>
	void ClickMenuComplete()
	{
		clickBlock = false;

		if(!isMenuOpen){
			btnMenuOverlay.gameObject.SetActive(false);
		}
	}
	public void ClickMenuClose()
	{
		if(isMenuOpen){
			ClickMenu();
		}
	}

	public void ClickShowMastermode(){
		GameLogic gameLogic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
		gameLogic.ShowMaster();
	}

	// Button callback, "continue" button
	public void PlayContinue()
	{
        // Only starts the video; the result code is set when OnRewardedVideoComplete fires.
        AdsController.instance.ShowRewardVideo();

    }

    /// <summary>
    /// The reward handler is attached only while this object is enabled, so a video finishing while
    /// the screen is hidden leaves _screenIndex unchanged.
    /// </summary>
    void OnEnable()
    {
        AdsController.OnRewardedVideoComplete += AdsController_OnRewardedVideoComplete;
    }

    void OnDisable()
    {
        AdsController.OnRewardedVideoComplete -= AdsController_OnRewardedVideoComplete;
    }

    private void AdsController_OnRewardedVideoComplete()
    {
        _screenIndex = 4;
    }

    void PlayContinueComplete()
	{
		// Stores currentLevel itself, where ShowNow stores currentLevel - 1, whenever
		// IAPDebugModeMaster is set or master mode is off.
		if(GameSettings.IAPDebugModeMaster || PlayerPrefs.GetInt("MASTERMODE", 0)==0){
            Debug.Log("Save progress; " + logic.currentLevel);
            PlayerPrefs.SetInt ("LEVEL_CURRENT", logic.currentLevel);
            logic.blockActive.bgPlate.sprite.alpha = 1f;
        }
		_screenIndex = 2;
	}

	// Button callback, "restart" button
	public void PlayRestart()
	{
        // The plate alpha is restored before the clickBlock check, so it happens even when the
        // restart itself is ignored.
        logic.blockActive.bgPlate.sprite.alpha = 1;
        if (clickBlock)return;

		// Zeroing numOfReplays lets the next ShowNow offer continue again; currentLevel restarts
		// from the saved level, or 0 if none is saved.
		logic.numOfReplays=0;
        logic.currentLevel = PlayerPrefs.GetInt("LEVEL_CURRENT");
        clickBlock = true;
		_screenIndex = 1;
		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.gameSuccess, SoundEffectChannels.Game, .2f);
	}

	public void ClickUnlock()
	{

		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);
	}
	private void UnlockComplete(bool success, bool skipLogs){
	}
    public void ConnectFacebook()
    {
		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);

		if(hasSavedScore){
			LoadScore();
		}else{
			SaveScore();
		}
    }

	void DrawScoreList(System.Collections.Generic.List<SocialLogicHighscoreItem> list){
		
	}

	void LoadScore(bool keepHighscoreHiddenOnce=false){
		keepHighscoreHidden=keepHighscoreHiddenOnce;
		Debug.Log("load new leaderboard");
		LeaderboardShow(true);
		SocialLogic.Instance.LoadScore();
	}

	/// <summary>
	/// Posts rocketHits, plus 1000 when MASTERMODE is exactly 1. Example: 37 hits in master mode
	/// posts 1037. Nothing is posted while a post is pending or once the score counts as saved.
	/// </summary>
	void SaveScore(){
		Debug.Log("save score, has: "+hasSavedScore+", isSaving: "+isSaving);
		if(hasSavedScore || isSaving){
			return;
		}

		LeaderboardShow(true);
		keepHighscoreHidden=false;
		
		isSaving =true;

		int levelScore = logic.rocketHits;
        if(PlayerPrefs.GetInt("MASTERMODE", 0) == 1)levelScore += 1000;

		SocialLogic.Instance.PostScore(levelScore);
	}
	/// <summary>
	/// On failure hasSavedScore stays false, so the next tap posts again.
	/// </summary>
	void ScoreSaved(bool success){
		
		Debug.Log("score is saved: "+success);

		isSaving = false;

		if(success){
			hasSavedScore=true;
			LoadScore();
		}else{
			hasSavedScore=false;

			LeaderboardHide();
		}
	}

	void LeaderboardShow(bool isLoading){
	}
	void LeaderboardHide(){
	}
	void LeaderboardDisplay(bool userLoggedIn){
		if(!userLoggedIn){
			LeaderboardHide();
		}
	}
	



	public void ClickReview()
	{
		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);
		BaseService.RateMe();
	}

	/// <summary>
	/// Opens the rocket menu only when RemoveAds is nonzero, tinting its background with the first
	/// background texture's colour; otherwise the premium panel is shown.
	/// </summary>
	public void ShowRocketMenu()
	{
		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);
        if (PlayerPrefs.GetInt("RemoveAds") != 0)
        {
            GameObject rockets = RocketMenu.transform.Find("Rockets").gameObject;
            RocketMenu.transform.Find("background").gameObject.GetComponent<UITexture>().color = logic.BGManager.backgroundTextures[0].color;
            RocketMenu.SetActive(true);
        }
        else 
        {
            
            ShowPremiumRecomendation();
        }
	}

	public void HideRocketMenu()
	{
		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);
		_imgArrow.GetComponentInChildren<UISprite>().spriteName = "g_home-arrow-"+PlayerPrefs.GetInt("rocketSprite");
        RocketMenu.SetActive(false);
    }

	public void BtnRate()
	{
		BaseService.RateMe();
	}

	public void ShowOtherGamesMenu()
	{
		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);
		
		Application.OpenURL("market://details?q=pname:com.mycopmany.myapp/");
	}

	public void GoToOtherGamesStorePage()
	{	
		if(!Application.runInBackground){
			Application.runInBackground = true;
		}
		Debug.Log("Should open a webpage");
		string url = string.Empty;
        url = "https://play.google.com/store/apps/developer?id=Midavik.com";
        if (url != string.Empty)
        {
			Application.OpenURL(url);
		}
    }
    public void ShowPremiumRecomendation()
    {
        // Passing true finds the texture while the panel is still inactive, so it is tinted before
        // SetActive shows it.
        _panelGetPremium.GetComponentInChildren<UITexture>(true).color = logic.BGManager.fadeEndColor;
        _panelGetPremium.SetActive(true);

    }
    public void HidePremiumRecomendation()
    {
       

    }
    /// <summary>
    /// Each ChangeRocketSprite method reads the old choice from PlayerPrefs before assigning
    /// logic.rocketSprite, so the analytics event gets the previous value; HideRocketMenu then
    /// redraws the arrow from the rocketSprite preference.
    /// </summary>
    public void ChangeRocketSprite0()
	{
		int oldRocketSprite = PlayerPrefs.GetInt("rocketSprite");

		logic.rocketSprite = 0;
		logic.AZAnalytics.SendChangeRocketEvent(oldRocketSprite);

		HideRocketMenu();
	}
	public void ChangeRocketSprite1()
	{	
		int oldRocketSprite = PlayerPrefs.GetInt("rocketSprite");

		logic.rocketSprite = 1;
		logic.AZAnalytics.SendChangeRocketEvent(oldRocketSprite);

		HideRocketMenu();
	}
	public void ChangeRocketSprite2()
	{	
		int oldRocketSprite = PlayerPrefs.GetInt("rocketSprite");

		logic.rocketSprite = 2;
		logic.AZAnalytics.SendChangeRocketEvent(oldRocketSprite);

		HideRocketMenu();
    }
    public void ChangeRocketSprite3()
    {
        int oldRocketSprite = PlayerPrefs.GetInt("rocketSprite");

        logic.rocketSprite = 3;
        logic.AZAnalytics.SendChangeRocketEvent(oldRocketSprite);

        HideRocketMenu();
    }
    public void ChangeRocketSprite4()
    {
        int oldRocketSprite = PlayerPrefs.GetInt("rocketSprite");

        logic.rocketSprite = 4;
        logic.AZAnalytics.SendChangeRocketEvent(oldRocketSprite);
        
        HideRocketMenu();
    }
    public void ChangeRocketSprite5()
    {
        int oldRocketSprite = PlayerPrefs.GetInt("rocketSprite");

        logic.rocketSprite = 5;
        logic.AZAnalytics.SendChangeRocketEvent(oldRocketSprite);
        
        HideRocketMenu();
    }

    /// <summary>
    /// Ignored while _sm.IsActive() is true. Otherwise back closes an open menu, and with the menu
    /// closed it resets the game.
    /// </summary>
    void OnAndroidBackTrigger(){
		if (!_sm.IsActive())
		{
            if (isMenuOpen)
            {
                SwipeMenu(true);
            }
            else
            {
				GameLogic logic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
				logic.ResetGame(false);

            }
        }
    }

	
    /// <summary>
    /// Menu toggles the side menu. Tap runs restart or continue by indexTVIndex. D-pad up or left
    /// selects restart and down or right selects continue, but only when the continue button was
    /// shown. Tap and d-pad do nothing while the menu is open.
    /// </summary>
    void OnTVTrigger(TVInput.TVInputActions key)
    {
        if (!_sm.IsActive())
        {

            if (key == TVInput.TVInputActions.Menu)
            {
                if (isMenuOpen)
                {
                    SwipeMenu(true);
                }
                else
                {
                    SwipeMenu(false);
                }

            }
            else if (key == TVInput.TVInputActions.Tap)
            {
                if (!isMenuOpen)
                {
                    if (indexTVIndex == 0)
                    {
                        PlayRestart();
                    }
                    else if (indexTVIndex == 1)
                    {
                        PlayContinue();
                    }
                }

            }
            else if ((key == TVInput.TVInputActions.dPadUp || key == TVInput.TVInputActions.dPadLeft))
            {
                if (!isMenuOpen)
                {
                    if (isButtonContinueEnabled)
                    {
                        indexTVIndex = 0;
                        UpdateTVSelected();
                    }
                }

            }
            else if ((key == TVInput.TVInputActions.dPadDown || key == TVInput.TVInputActions.dPadRight))
            {
                if (!isMenuOpen)
                {
                    if (isButtonContinueEnabled)
                    {
                        indexTVIndex = 1;
                        UpdateTVSelected();
                    }
                }

            }
        }
    }

    void UpdateTVSelected()
    {
        Debug.Log("UpdateTVSelected: "+indexTVIndex);
    }
#region
    /// <summary>
    /// Returns false only for NotReachable; any other reachability counts as connected.
    /// </summary>
    public bool checkInternetConnection()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Couldnt reach the internet");
            return false;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            Debug.Log("Wifi connected");
            return true;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            Debug.Log("4G internet connected");
            return true;
        }
        return true;

    }

    #endregion
    #region IScreens Interface
    public void startAdd()
    {

    }

    public void finishAdd()
    {

    }

    #endregion
}
