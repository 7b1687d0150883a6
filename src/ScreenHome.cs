/*
 * Runs the home screen. It shows the arrow sprite and the top score for the current mode, plus a
 * tap hint that loops by fading back and forth. Start measures the slide offset for the side menu,
 * and ClickMenu slides the whole screen by that offset to open or close it. ClickStart does not
 * change screens itself: it sets transitionIndex to 1, and other code reads that through
 * ScreenIndex. The clickBlock and isMenuOpen flags keep taps, menu swipes, back presses and hide
 * steps from overlapping.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using I2.Loc;

public class ScreenHome : MonoBehaviour, IScreens {
	public ScreenSideMenu bgMenu;
	public GameObject widgetDefault;

	public UIWidget[] btnMenu;
	public UIWidget[] btnStart;
	public UIWidget[] imgArrow;
	public UI2DSprite[] imgScoreTop;
	public UIWidget[] txtScoreTop;
	public UIWidget[] txtTap;

	public ScreenSideMenu sideMenu;

	private UIWidget _btnMenu;
	private UIWidget _btnStart;
	public UIWidget _imgLogo;
	private UIWidget _imgArrow;
	private UI2DSprite _imgScoreTop;
	private UIWidget _txtScoreTop;
	private UIWidget _txtTap;



	private ScreenMaster _sm;


	protected bool inTransition = false;
	protected bool outTransition = false;
	protected bool clickBlock = false;
	protected int transitionIndex = 0;

	private TweenAlpha animTap;

	private BackgroundItem bgLinesItem;
	private BackgroundPlate bgPlate;
	public GDPRManagerScript GDPR;
	private int sideMenuMovePosition;
	private bool isMenuOpen = false;



	public bool InTransition() {
		return inTransition;
	}
	
	public bool OutTransition() {
		return outTransition;
	}
	
	public bool IsActive() {
		return gameObject.activeInHierarchy;
	}
	void OnEnable(){
		StartCoroutine(fixScreen());
	}
	
	/// <summary>
	/// Runs on every enable, waiting one fixed update before refreshing the widgets pixel-perfect
	/// and refreshing the ResolutionLocker.
	/// </summary>
	IEnumerator fixScreen() {
        yield return new WaitForFixedUpdate();


		retinaProUtil.sharedInstance.refreshAllWidgetsPixelPerfect(gameObject);

		ResolutionLocker resolutionLocker =  FindObjectOfType(typeof(ResolutionLocker)) as ResolutionLocker;
		resolutionLocker.Refresh();
	}

	void Awake(){
		
		_btnMenu = btnMenu[0];
		_btnStart = btnStart[0];
		_imgArrow = imgArrow[0];
		_imgScoreTop = imgScoreTop[0];
		_txtScoreTop = txtScoreTop[0];
		_txtTap = txtTap[0];
		
		// FindObjectsOfTypeAll also finds inactive objects, so the ScreenMaster is found even when
		// it is hidden.
		_sm = Resources.FindObjectsOfTypeAll(typeof(ScreenMaster))[0] as ScreenMaster;

        Debug.Log ("screen size " + Screen.width + " x " + Screen.height);
		// Closing the side menu from inside routes to SwipeMenu; the menu object starts inactive.
		bgMenu.GetComponent<ScreenSideMenu>().onCloseMenu += new ScreenSideMenu.OnClose(SwipeMenu);

		bgMenu.gameObject.SetActive(false);
	}
	

	IEnumerator Start() {
		bgLinesItem = widgetDefault.GetComponentInChildren<BackgroundItem>();
		// Polls once per frame until a BackgroundItem exists under widgetDefault.
		while (bgLinesItem == null) {
			yield return null;
			bgLinesItem = widgetDefault.GetComponentInChildren<BackgroundItem>();
		}


    	bgLinesItem.Enable();
		bgPlate = FindObjectOfType(typeof(BackgroundPlate)) as BackgroundPlate;

		yield return null;


		// The offset starts at 0 and becomes negative. It subtracts the start button width, adds
		// the menu collider width, and is clamped at -900. For example, 1080 minus plus 120 gives
		// -960, which is clamped to -900, so the menu is set 900 wide.
		sideMenuMovePosition = sideMenuMovePosition - _btnStart.GetComponent<UIWidget>().width;
		sideMenuMovePosition = sideMenuMovePosition + (int)_btnMenu.GetComponent<BoxCollider2D>().size.x;
		if(sideMenuMovePosition<-900){
			sideMenuMovePosition =-900;
		}
		sideMenu.setWidth(sideMenuMovePosition*-1);
				
		float sideXpos = _btnStart.GetComponent<UIWidget>().width /2f;
		float sideYpos = 960;
		bgMenu.gameObject.transform.localPosition = new Vector3(sideXpos,sideYpos,0);
	}
	
	public void Show() {

		gameObject.SetActive(true);
		StartCoroutine(ShowNow());
		
	}
	
	protected virtual IEnumerator ShowNow() {
		inTransition = true;
		clickBlock = true;
		
		transitionIndex = 0;
		
		
		

		// In normal mode the arrow sprite follows the stored rocketSprite index, which reads as 0
		// when unset, and index 5 is mapped to sprite 6. In master mode the sprite comes from
		// MasterIndexUtil.
		if(PlayerPrefs.GetInt("MASTERMODE",0)==0){
			if(PlayerPrefs.GetInt ("rocketSprite")!=5){
				_imgArrow.GetComponentInChildren<UISprite>().spriteName = "g_home-arrow-"+PlayerPrefs.GetInt ("rocketSprite");
			}else{
				_imgArrow.GetComponentInChildren<UISprite>().spriteName = "g_home-arrow-"+6;
			}
		}else{
			int masterIndex=MasterIndexUtil.GetIndex();
			Debug.Log("master index: "+masterIndex);
			_imgArrow.GetComponentInChildren<UISprite>().spriteName = "g_home-arrow-"+masterIndex;
		}


		int scoreTop=0;
		if (PlayerPrefs.GetInt("MASTERMODE",0) == 0) {
			 scoreTop = PlayerPrefs.GetInt("SCORE_TOP",0);
		}else{
			 scoreTop= PlayerPrefs.GetInt("SCORE_TOP_MASTER", 0);
		}

		_txtScoreTop.GetComponent<UILabel>().text = scoreTop.ToString();
		_txtTap.GetComponent<UILabel>().text = "Tap to Play!";

		yield return new WaitForSeconds(0.8f);


		_imgLogo.FadeIn(0.5f, 0f);
		_imgArrow.FadeIn(1f, 0.5f);
		
		iTween.MoveTo(_imgArrow.gameObject, iTween.Hash("islocal", true, "x", 0, "y", 0, "time", 1.4f, "easetype", "easeInOutQuad"));
		
		yield return new WaitForSeconds(1.5f);
		
			
		_btnMenu.FadeIn(0.5f, 0f);

		// The score-top image only fades in once a positive top score exists for the current mode.
		if(scoreTop>0){
			_imgScoreTop.FadeIn(0.5f, 0f);
			
		}
		
		// The hint loops by hand: each time the tween finishes, changeDirection waits 0.5 seconds,
		// then reverses it if alpha is at 1 and plays it forward otherwise.
		animTap = TweenAlpha.Begin(_txtTap.gameObject, 0.5f, 1f, 0f);
		EventDelegate.Add(animTap.onFinished, changeDirection );
		
		yield return new WaitForSeconds(0.5f);
		
		gameObject.GetComponent<AndroidBack>().OnTrigger += new AndroidBack.triggered(OnAndroidBackTrigger);

		ButtonHelper.FixColors(_btnMenu.gameObject);

		inTransition = false;
		clickBlock = false;
	}
	
	public void HideFirst() {
		if(!outTransition) {
			_btnMenu.FadeOut(0f, 0f);
			
			_imgLogo.FadeOut(0f, 0f);
			
			_imgArrow.FadeOut(0f, 0f);
			
			_imgScoreTop.FadeOut(0f, 0f);
			_txtTap.FadeOut(0f, 0f);
		}
		
		outTransition = false;
		
		// The arrow is moved instantly to (-1500, -1500), and the next ShowNow slides it from
		// there to the center.
		iTween.MoveTo(_imgArrow.gameObject, iTween.Hash("islocal", true, "x", -1500, "y", -1500, "time", 0f));
		
		gameObject.SetActive(false);
	}
	
	public void Hide() {
		StartCoroutine(HideNow());
	}
	
	
	protected virtual IEnumerator HideNow() {

        if (isMenuOpen) {
            ClickMenu ();
        }
		outTransition = true;
        clickBlock = true; 
        gameObject.GetComponent<AndroidBack>().OnTrigger -= new AndroidBack.triggered(OnAndroidBackTrigger);
        // Unhooks the hint loop so no new reverse or forward play starts while the screen fades
        // out.
        StopCoroutine ("changeDirectionDelay");
        EventDelegate.Remove(animTap.onFinished, changeDirection );
		animTap.enabled = false;
        float bgFadeTimer = 0.5f;
					
		TweenAlpha.Begin(_txtTap.gameObject, bgFadeTimer, 0f, 0f);
		_btnMenu.FadeOut(bgFadeTimer, 0f);
		_imgLogo.FadeOut( bgFadeTimer, 0f);
		_imgScoreTop.FadeOut(bgFadeTimer, 0f);
		_txtTap.FadeOut(bgFadeTimer, 0f);
		yield return new WaitForSeconds(0.2f);
		
		iTween.MoveTo(_imgArrow.gameObject, iTween.Hash("islocal", true, "x", 1500, "y", 1500, "time", 0.8f, "easetype", "easeInQuad"));
		
		yield return new WaitForSeconds(0.3f);
		_imgArrow.FadeOut(bgFadeTimer, 0f);
		yield return new WaitForSeconds(bgFadeTimer);

		// ScreenIndex reports 2 once the hide finishes; ClickStart sets 1 and ShowNow resets it to
		// 0.
		transitionIndex = 2;

        clickBlock = false;
		HideFirst();
	}
	
	private void changeDirection() {
		if(!outTransition){
			StartCoroutine(changeDirectionDelay());
		}
	}
	
	private IEnumerator changeDirectionDelay() {
		yield return new WaitForSeconds(0.5f);

        if (!outTransition)  {
            if(animTap.value == 1f)
                animTap.PlayReverse();
            else
                animTap.PlayForward();
		}
	}
	
	public int ScreenIndex() {
		return transitionIndex;
	}
	
	
	
	/// <summary>
	/// Ignored while the ScreenMaster is active. Menu toggles the side menu, and Tap only starts
	/// play when the menu is closed.
	/// </summary>
	private void OnTVTrigger(TVInput.TVInputActions key) {
		if (_sm.IsActive ())
			return;

		if (key == TVInput.TVInputActions.Menu) {
			if (isMenuOpen) {
				SwipeMenu(true);
			}else{
				SwipeMenu(false);
			}
		}else if(key==TVInput.TVInputActions.Tap){
			if(!isMenuOpen){
				ClickStart();
			}
		}
	}
	/// <summary>
	/// Back closes an open side menu; otherwise it quits the application.
	/// </summary>
	private void OnAndroidBackTrigger() {
		if (_sm.IsActive())
			return;

		Debug.Log ("Android back: is menu open: " + isMenuOpen);
		if (isMenuOpen) {
			SwipeMenu (true);
		} else {
			Application.Quit ();
		}
	}
	
    /// <summary>
    /// When the menu is open, a tap closes it instead. Otherwise it plays the success sound, blocks
    /// further clicks and sets transitionIndex to 1.
    /// </summary>
    public void ClickStart() {
        Debug.Log("Click:"+inTransition+", bl: "+clickBlock+", isMenuOpen: "+isMenuOpen);
        if (inTransition || clickBlock) {
            return;
        }
        if(isMenuOpen){
            ClickMenu();
            return;
        }
		SoundEffectPlayer.Instance.PlayWithCooldown(0.03f, PrefabAudioManager.Instance.gameSuccess, SoundEffectChannels.Game, 0.2f);
        clickBlock = true;
		
        transitionIndex = 1;
    }

	/// <summary>
	/// Only calls ClickMenu when the request differs from the current state, so closing an already
	/// closed menu does nothing.
	/// </summary>
	public void SwipeMenu(bool doClose) {
		if (doClose && isMenuOpen) {
			ClickMenu();
		}else if( !doClose && !isMenuOpen){
			ClickMenu();
		}
	}
	
	/// <summary>
	/// Flips isMenuOpen at once and slides the whole screen to x = 0 or to the offset over 0.5
	/// seconds. clickBlock stays set until iTween calls ClickMenuComplete, which also deactivates
	/// the menu after it closes.
	/// </summary>
	public void ClickMenu() {
		if (inTransition || clickBlock) {
			return;
		}
		
		clickBlock = true;
		
		int moveX = 0;
		if (isMenuOpen) {
			moveX = 0;
			isMenuOpen = false;
			bgMenu.MenuDisable();
		}
		else  {
			moveX = sideMenuMovePosition;
			isMenuOpen = true;
			bgMenu.gameObject.SetActive(true);

			StartCoroutine(bgMenu.BeforeOpen());
			bgMenu.MenuEnable();
		}

		
		iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "x", moveX, "time", 0.5f, "easetype", "easeInOutQuad", "oncomplete", "ClickMenuComplete", "oncompletetarget", gameObject));
	}
	private void ClickMenuComplete() {
		clickBlock = false;
		if (!isMenuOpen) {
			bgMenu.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Both debug actions edit PlayerPrefs, destroy the ResourcePool and reload scene 0.
	/// </summary>
	public void DebugClearPrefs() {
		PlayerPrefs.DeleteAll();
		ResourcePool.Destroy();
		Application.LoadLevel(0);
	}
	
	public void DebugUnlockAds() {
		PlayerPrefs.SetInt("RemoveAds", 1);
		ResourcePool.Destroy();
		Application.LoadLevel(0);
	}
	public void startAdd(){}
	public void finishAdd(){}
}
