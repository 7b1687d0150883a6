/*
 * Runs the side menu's language, sound, purchase, master mode and reset buttons, and reports fast
 * horizontal swipes through onCloseMenu. clickBlock starts set, so buttons ignore taps until
 * MenuEnable; ScreenScore calls BeforeOpen and MenuEnable when opening and MenuDisable when
 * closing. Several buttons set clickBlock and release it 0.5 s later through ReleaseClick.
 * Settings live in PlayerPrefs, and the radio icons are redrawn from them.
 */
using UnityEngine;
using System.Collections;

public class ScreenSideMenu : MonoBehaviour {
	public UITexture background;
	public UIWidget btnUnlock;
	public UIWidget btnMaster;
	public UIWidget btnRate;
	public UIWidget btnEffects;
	public UIWidget btnMusic;
	public UIWidget[] btnLanguages;
	public UIGrid list;

	int posItemIndex;
	float posItemSelect;

	private ScreenMaster _sm;
	bool clickBlock = true;
	/// <summary>
	/// -1 marks the positions as not yet measured; MenuEnable fills them on its first call.
	/// </summary>
	float posItemDeselect = -1;

	/// <summary>
	/// Raised by Update: true for a rightward swipe, false for a leftward one.
	/// </summary>
	public delegate void OnClose(bool doClose);
	public event OnClose onCloseMenu;

	Vector2 swipeStartPosition;
	float swipeStartTime;

	/// <summary>
	/// Removes every UIDragScrollView under this object, inactive ones included, so dragging over
	/// menu items no longer drives a scroll view.
	/// </summary>
	void Awake()
	{
		_sm = Resources.FindObjectsOfTypeAll(typeof(ScreenMaster))[0] as ScreenMaster;
		UIDragScrollView[] items = gameObject.GetComponentsInChildren<UIDragScrollView>(true);
		foreach(UIDragScrollView thisItem in items){
			Destroy(thisItem);
		}
	}
	IEnumerator ReleaseClick()
	{
		yield return new WaitForSeconds(.5f);
		clickBlock = false;
	}
	void UpdateSelection(){
	}

	/// <summary>
	/// The first call records the first language button's x as the deselected position and 40 more
	/// as selected. The default ignore=true on both swap calls only redraws the sound icons without
	/// toggling.
	/// </summary>
	public void MenuEnable () {
		if(posItemDeselect == -1){
			posItemDeselect = btnLanguages[0].transform.localPosition.x;
			posItemSelect = posItemDeselect + 40;
		}
		clickBlock = false;

		SoundEffectSwap();
		SoundMusicSwap();
	    
	}
	
	/// <summary>
	/// Runs up to its yield as soon as it is started. It redraws the language radios without
	/// changing the language, shows the master button only when MASTERMODE is nonzero, and hides
	/// unlock once the RemoveAds key exists with any value.
	/// </summary>
	public IEnumerator BeforeOpen () {
		UpdateLanguage();
        if (PlayerPrefs.GetInt("MASTERMODE", 0) == 0)
        {
            btnMaster.gameObject.SetActive(false);
        }
        else
        {
            btnMaster.gameObject.SetActive(true);
        }

		NGUITools.SetActive(btnUnlock.gameObject, !PlayerPrefs.HasKey("RemoveAds"));
		Debug.Log("Hide restore for android");

		list.repositionNow=true;
		yield return null;
	}
	
	public void MenuDisable () {
		clickBlock = true;
	}

	public void setWidth(int width){
		background.width=width;
	}

	public void ClickFacebook()
	{
	}

	void SocialComplete(bool success){
		
	}

	public void ClickUnlock()
	{
        Debug.Log("Click unlock: " + clickBlock);

        if (clickBlock)
        {
            return;
        }

		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);

		IAPController.BuySuccessPackage+= UnlockComplete;
		IAPController._instance.BuyProductID("removeads");
	}
	private void UnlockComplete(){
        
		IAPController.BuySuccessPackage-= UnlockComplete;
		clickBlock = false;

		// Storing RemoveAds hides the unlock button on the next BeforeOpen and lets ScreenScore
		// open the rocket menu.
		PlayerPrefs.SetInt("RemoveAds", 1);
        btnUnlock.GetComponent<UIWidget>().FadeTo(0.2f, 0.3f, 0f);
	}
    public void ClickMastermode()
    {
		if (clickBlock) return;
        clickBlock = true;
        StartCoroutine(ReleaseClick());

        SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);

		GameLogic logic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
		logic.ShowMaster();
	}
    public void ClickGetInTouch()
	{
		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);
		string gitLink = I2.Loc.LocalizationManager.GetTermTranslation("midavik_link");
		Application.OpenURL(gitLink);
	}

	public void ClickClearProgress()
	{
		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);
				
		string title = I2.Loc.LocalizationManager.GetTermTranslation("reset_title");
		string msg = I2.Loc.LocalizationManager.GetTermTranslation("reset_body");
		string ok = I2.Loc.LocalizationManager.GetTermTranslation("reset_btn_ok");
		string cancel = I2.Loc.LocalizationManager.GetTermTranslation("reset_btn_cancel");


        string[] btn = new string[] { ok, cancel };
		NativeDialog.Show(title, msg, btn, ClearProgress);
	}

	/// <summary>
	/// OK is recognised by comparing against the same translated term. DeleteAll then wipes every
	/// preference, including language, sound settings, RemoveAds and the saved level, before the
	/// game resets.
	/// </summary>
	void ClearProgress(string buttonLabel)
	{
		Debug.Log("click: "+buttonLabel);
		if(buttonLabel==I2.Loc.LocalizationManager.GetTermTranslation("reset_btn_ok"))
		{
			PlayerPrefs.DeleteAll();
			GameLogic gameLogic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
			gameLogic.ResetGame(false);
			HelperUtil.UpdateAdIndex();
		}
	}

	public void ClickLanguageEN()
	{
		Debug.Log("Click lang en, block: "+clickBlock);
		if(clickBlock)return;
		clickBlock = true;
		StartCoroutine(ReleaseClick());
		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);
		
		UpdateLanguage("English");
	}
	
	public void ClickLanguageSE()
	{
		Debug.Log("Click lang se, block: "+clickBlock);

		if(clickBlock)return;
		clickBlock = true;
		StartCoroutine(ReleaseClick());
		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);
		
		UpdateLanguage("Swedish");
	}
	/// <summary>
	/// With no argument it only redraws the radios from the stored LANGUAGE; with one it first
	/// passes that name to ChangeLanguage.setLangauge. Any name other than English or Swedish
	/// selects index 0. Example: Swedish lights btnLanguages[1] and turns the others off.
	/// </summary>
	void UpdateLanguage(string setLanguage = null)
	{
		string currentLang = PlayerPrefs.GetString("LANGUAGE");

		if(setLanguage != null){
			currentLang = setLanguage;
			ChangeLanguage.setLangauge(currentLang);
		}

		int selectedIndex = 0;

		switch (currentLang)
		{
		case "English": selectedIndex=0; break;
		
		case "Swedish": selectedIndex=1; break;

		}
		Debug.Log("Update language: "+setLanguage+", "+currentLang);
		for(int i=0; i<btnLanguages.Length; i++) {
			bool isSelected = i == selectedIndex;
			
			btnLanguages[i].GetComponentInChildren<UISprite>().spriteName = isSelected? "g_home-radio-on" : "g_home-radio-off";
			
		}
		
	}

	public void ClickReview()
	{
		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);
		BaseService.RateMe();
	}

	public void ClickRestorePurchases(){
		
		Debug.Log("ClickRestorePurchases "+clickBlock);

		if(clickBlock){
			return;
		}
		clickBlock = true;

		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, .2f);
	}
	/// <summary>
	/// Releases the block set by ClickRestorePurchases; success fades the unlock button down and
	/// failure fades it back in.
	/// </summary>
	void UnlockCompleteRestore(bool success, bool skipLogs){
		clickBlock = false;
		if(success){
			btnUnlock.GetComponent<UIWidget>().FadeTo(0.2f, 0.3f, 0f);
		}else{
			btnUnlock.GetComponent<UIWidget>().FadeIn(0.3f);
		}
	}

	/// <summary>
	/// With ignore=false the tap is debounced, MUSIC_EFFECTS flips between 0 and 1, and the
	/// channels are muted when it becomes 1. In every case the radio shows on when the stored value
	/// is 0, the default.
	/// </summary>
	public void SoundEffectSwap(bool ignore=true)
	{
		if(!ignore)
		{
			if(clickBlock)return;
			clickBlock = true;
			StartCoroutine(ReleaseClick());
			
			int oVal;
			if(PlayerPrefs.GetInt("MUSIC_EFFECTS", 0) == 0){
				oVal = 1;
			}else{
				oVal = 0;
			}
			
			PlayerPrefs.SetInt("MUSIC_EFFECTS", oVal);
			SoundEffectPlayer.Instance.SetChannelsMuted(oVal != 0);
			
			
		}
		
		bool isSelected = PlayerPrefs.GetInt("MUSIC_EFFECTS", 0) == 0;
		
		btnEffects.GetComponentInChildren<UISprite>().spriteName = isSelected? "g_home-radio-on" : "g_home-radio-off";

	}

	/// <summary>
	/// Same pattern for music, but the toggle itself is left to MusicBackgroundSwap.Swap; the icon
	/// reads MUSIC_SOUND, with 0 as on.
	/// </summary>
	public void SoundMusicSwap(bool ignore=true)
	{
		if(!ignore)
		{
			if(clickBlock)return;
			clickBlock = true;
			StartCoroutine(ReleaseClick());

			MusicBackgroundSwap musicSwap = FindObjectOfType(typeof(MusicBackgroundSwap)) as MusicBackgroundSwap;
			musicSwap.Swap();
		}
		
		bool isSelected = PlayerPrefs.GetInt("MUSIC_SOUND", 0) == 0;
		btnMusic.GetComponentInChildren<UISprite>().spriteName = isSelected? "g_home-radio-on" : "g_home-radio-off";
	}
	
	/// <summary>
	/// Tracks only the first touch: its start is saved on Began and judged on Ended. A swipe counts
	/// when it spans over 200 pixels at over 1000 pixels per second. Example: 300 pixels in 0.2 s
	/// is 1500 per second and fires. A swipe with no x change reports nothing.
	/// </summary>
	void Update()
	{
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				Vector2 swipeEndPosition = Input.GetTouch(0).position;
				Vector2 swipeDirection = swipeEndPosition - swipeStartPosition;
				float swipeDistance = Mathf.Sqrt(Mathf.Pow(swipeDirection.x, 2) + Mathf.Pow(swipeDirection.y, 2));
				float fSwipeAngle = Mathf.Atan(swipeDirection.y / swipeDirection.x) * Mathf.Rad2Deg;
				
				float swipeDeltaTime = Time.time - swipeStartTime;
				float swipeVelocity = swipeDistance / swipeDeltaTime;
				
				if(swipeStartPosition.x < swipeEndPosition.x)
				{
					if(fSwipeAngle < 0)
					{
						fSwipeAngle *= +1;
					}
					
					if(swipeDistance > 200 && swipeVelocity > 1000)
					{
						if(onCloseMenu!=null){
							onCloseMenu(true);
						}
					}
				}else if(swipeStartPosition.x > swipeEndPosition.x){
					if(fSwipeAngle < 0)
					{
						fSwipeAngle *= +1;
					}
					if(swipeDistance > 200 && swipeVelocity > 1000)
					{
						if(onCloseMenu!=null){
							onCloseMenu(false);
						}
					}
				}
			}
		}
		
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				swipeStartPosition = Input.GetTouch(0).position;
				swipeStartTime = Time.time;
				
			}
		}
	}
	#region IScreens Interface
	public void startAdd()
	{
		
	}
	
	public void finishAdd()
	{
		
	}
	
	#endregion
}
