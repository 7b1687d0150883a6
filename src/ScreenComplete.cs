/*
 * Drives the level-complete result screen. Show activates the object and runs ShowNow, which fades
 * out the current block's background plate and picks which buttons to show from the MASTERMODE
 * preference. After a 2-second pause it fades the score widgets and the active buttons in. Hide
 * fades everything out, then HideFirst deactivates the object. A clickBlock flag is set during
 * transitions and after ResetGame or Mastermode, and makes repeat taps do nothing. Both button
 * handlers call into the GameLogic found in Awake.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using I2.Loc;

public class ScreenComplete : MonoBehaviour, IScreens {
	public GameObject widgetDefault;
	public GameObject widgetTV;

	private UILabel _txtScore;
	private UILabel _txtInfo;
	private UIWidget _bgScore;
	private UIWidget _btnMaster;
    public UIWidget _btnClose;
	public UIWidget _btnRestart;
	public UIWidget _btnEmail;
	public UIWidget _btnRate;
	public UIGrid _grid;
	
	public UILabel[] txtScore;
	public UILabel[] txtInfo;
	public UIWidget[] bgScore;
	public UIWidget[] btnMaster;
	
	
	protected bool inTransition = false;
	protected bool outTransition = false;
	/// <summary>
	/// Set at the start of ShowNow and HideNow and by ResetGame and Mastermode. Only the end of
	/// ShowNow clears it, so the screen takes no clicks again until it is next shown.
	/// </summary>
	protected bool clickBlock = false;
	protected int _screenIndex = 0;

	protected GameLogic logic;
    public GameObject ResetMenu;
    public UITexture resetMenuBG;

	public bool InTransition() {
		return inTransition;
	}
	
	public bool OutTransition() {
		return outTransition;
	}
	public bool IsActive() {
		return gameObject.activeInHierarchy;
	}
	/// <summary>
	/// Only the first element of each serialized array is used, so each array needs at least one
	/// entry or Awake throws. The TV layout starts hidden and the default layout shown.
	/// </summary>
	void Awake() {
		logic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
		_txtScore = txtScore[0];
		_txtInfo =txtInfo[0];
		_bgScore = bgScore[0];
		_btnMaster= btnMaster[0];
		widgetDefault.SetActive(true);
		widgetTV.SetActive(false);
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
		_screenIndex = 0;
		StartCoroutine(ShowNow());
	}
	
	protected virtual IEnumerator ShowNow()
	{
        inTransition = true;
        clickBlock = true;
        
        // The plate fades over 0.4 seconds while the first wait below runs, so it is gone before
        // the score appears.
        logic.skipNextBackgroundPlate = true;
        logic.blockActive.bgPlate.sprite.FadeOut( 0.4f, 0f);

		// An unset MASTERMODE reads as 0: the master button, rate and close are shown and email is
		// hidden. Any other value hides the master button, shows email and rate, and writes 99 to
		// SCORE_TOP_MASTER.
		if(PlayerPrefs.GetInt("MASTERMODE",0)==0){
			_btnMaster.gameObject.SetActive(true);
			if(_btnEmail!=null){
				_btnEmail.gameObject.SetActive(false);
			}
			if(_btnRate!=null){
				_btnRate.gameObject.SetActive(true);
			}
			if(_btnClose!=null){
				_btnClose.gameObject.SetActive(true);
			}
		}else{
			PlayerPrefs.SetInt("SCORE_TOP_MASTER",99);
			_btnMaster.gameObject.SetActive(false);
			if(_btnEmail!=null){
				_btnEmail.gameObject.SetActive(true);
			}
			if(_btnRate!=null){
				_btnRate.gameObject.SetActive(true);
			}
		}
		// Re-lays out the grid after the button active states above have changed.
		if(_grid!=null){
			_grid.Reposition();
		}

		yield return new WaitForSeconds(2.0f);
        _txtScore.FadeIn( 0.5f, 0f );
        _txtInfo.FadeIn(0.5f, 0f);
        _bgScore.FadeIn(0.5f, 0f);
		// Only buttons left active by the branch above are faded in. Master, email and rate get a
		// 0.3-second later start than the score widgets.
		if(_btnMaster.gameObject.activeInHierarchy)
			_btnMaster.FadeIn(0.5f, 0.3f);	
		if(_btnRestart!=null && _btnRestart.gameObject.activeInHierarchy)
			_btnRestart.FadeIn(0.5f, 0f);	
		if(_btnEmail!=null && _btnEmail.gameObject.activeInHierarchy)
			_btnEmail.FadeIn(0.5f, 0.3f);	
		if(_btnRate!=null && _btnRate.gameObject.activeInHierarchy)
			_btnRate.FadeIn(0.5f, 0.3f);	
        
        PlayerPrefs.SetInt("SCORE_CURRENT", 0);
        
		yield return new WaitForSeconds(0.5f);
        clickBlock = false;
        inTransition = false;
    }
    
	/// <summary>
	/// Casting to int truncates toward zero, so 12.9 is shown as 12.
	/// </summary>
	void updateNumbers1(float val) {
		int newVal = (int)val;
		
		_txtScore.text = newVal.ToString();
	}
	
	public void HideFirst() {
		// When HideFirst is called directly rather than at the end of HideNow, every widget is
		// hidden immediately, so the next ShowNow starts from transparent.
		if(!outTransition) {
            _txtScore.FadeOut(0f, 0f);
            _txtInfo.FadeOut(0f, 0f);
            _bgScore.FadeOut(0f, 0f);
			if(_btnMaster.gameObject.activeInHierarchy)
				_btnMaster.FadeOut(0f, 0f);	
			if(_btnRate!=null && _btnRate.gameObject.activeInHierarchy)
				_btnRate.FadeOut(0f, 0f);	
			if(_btnRestart!=null && _btnRestart.gameObject.activeInHierarchy)
				_btnRestart.FadeOut(0f, 0f);
			if(_btnEmail!=null && _btnEmail.gameObject.activeInHierarchy)
				_btnEmail.FadeOut(0f, 0f);	
			if(_btnRate!=null && _btnRate.gameObject.activeInHierarchy)
				_btnRate.FadeOut(0f, 0f);	
		}
		
		outTransition = false;
		gameObject.SetActive(false);
	}
	
	public void Hide() {
		StartCoroutine(HideNow());
	}
	
	protected virtual IEnumerator HideNow() {
        outTransition = true;
        clickBlock = true;
        
        float bgFadeTimer = 0.4f;
        
        _txtScore.FadeOut(bgFadeTimer, 0f);
        _txtInfo.FadeOut(bgFadeTimer, 0f);
        _bgScore.FadeOut(bgFadeTimer, 0f);
		if(_btnMaster.gameObject.activeInHierarchy)
			_btnMaster.FadeOut(bgFadeTimer, 0f);	
		if(_btnRestart!=null && _btnRestart.gameObject.activeInHierarchy)
			_btnRestart.FadeOut(bgFadeTimer, 0f);
		if(_btnEmail!=null && _btnEmail.gameObject.activeInHierarchy)
			_btnEmail.FadeOut(bgFadeTimer, 0f);	
		if(_btnRate!=null && _btnRate.gameObject.activeInHierarchy)
			_btnRate.FadeOut(bgFadeTimer, 0f);	

		// Waits 0.1 seconds beyond the 0.4-second fades so they finish before the object is
		// deactivated.
		yield return new WaitForSeconds(bgFadeTimer+0.1f);
		HideFirst();
	}


	public int ScreenIndex() {
		return _screenIndex;
	}
	
	/// <summary>
	/// A remote Tap goes through Mastermode, so it is ignored the same way while clickBlock is set.
	/// </summary>
	private void OnTVTrigger(TVInput.TVInputActions key) {
		if(key==TVInput.TVInputActions.Tap)	{
			Mastermode();
		}
	}

	/// <summary>
	/// Ignored while clickBlock is set. Deletes all PlayerPrefs, including MASTERMODE and the
	/// stored top scores, before calling logic.ResetGame(false).
	/// </summary>
	public void ResetGame() {
		if(clickBlock)
			return;
		
		clickBlock = true;
		
		SoundEffectPlayer.Instance.PlayWithCooldown(0.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, 0.2f);
        PlayerPrefs.DeleteAll();
		logic.ResetGame(false);
	}

     public void showResetMenu(){
        // Copies the background hider's color so the reset menu backdrop matches the current
        // background.
        resetMenuBG.color = logic.BGManager.azHider.color;
        ResetMenu.SetActive(true);
    }

    public void hideResetMenu(){
        ResetMenu.SetActive(false);
    }
	public void GoToOtherGamesStorePage(){
        if (!Application.runInBackground) Application.runInBackground = true;
		Debug.Log("Should open a webpage");
		string url= string.Empty;

        url = "https://play.google.com/store/apps/developer?id=Example+Studio";
		if (url != string.Empty){
			Application.OpenURL(url);
		}
	}
	public void FacebookShare() {
		SoundEffectPlayer.Instance.PlayWithCooldown(0.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, 0.2f);
		
	}
	
	public void RateApp() {
		SoundEffectPlayer.Instance.PlayWithCooldown(0.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, 0.2f);
		
		BaseService.RateMe();
	}

	public void Email() {
		SoundEffectPlayer.Instance.PlayWithCooldown(0.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, 0.2f);
		
		string eTO = I2.Loc.LocalizationManager.GetTermTranslation("email_complete_to");
		string eSubject = I2.Loc.LocalizationManager.GetTermTranslation("email_complete_subject");
		
		string eMessage =  I2.Loc.LocalizationManager.GetTermTranslation("email_complete_message");
	}
	/// <summary>
	/// Uses the same guard and click sound as ResetGame, but keeps PlayerPrefs and passes true to
	/// logic.ResetGame.
	/// </summary>
	public void Mastermode() {
		if(clickBlock)
			return;
		
		clickBlock = true;
		
		SoundEffectPlayer.Instance.PlayWithCooldown(0.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, 0.2f);
		logic.ResetGame(true);
	}

	public void startAdd(){}
	public void finishAdd(){}
}
