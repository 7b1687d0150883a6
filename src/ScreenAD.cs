/*
 * Ad screen whose ScreenIndex is 0 while in use and 1 once the ad sequence is done. Show goes
 * through AdLogicComplete. An online ad exits after 0.2 seconds. Otherwise
 * GameSettings.adShowOffline chooses between an offline ad, whose countdown must end before the
 * close button appears, and a reset to portrait followed by an exit. startAdd and finishAdd run
 * the offline setup and the completion directly. Hide fades the loading text over half a second
 * and then calls HideFirst to reset everything.
 */
using UnityEngine;
using System.Collections;

public class ScreenAD : MonoBehaviour, IScreens  {
	// Prefab
	
	public UIWidget btnClose;
    public UIWidget adOffline;
    public UIWidget txtLoading;
    public UILabel txtCounter;
    public UIGrid grid;
    public GameObject adFirstLetter;
    public GameObject adPebble;
    public GameObject adPukk;
    public GameObject Rockets99;
	protected bool inTransition = false;			// Screen is InTransition
	protected bool outTransition = false;			// Screen is OutTransition
	protected int displayIndex = 0;				// Screen index state
    /// <summary>
    /// Stays true, so CloseAds is ignored, until the offline countdown ends in Update.
    /// </summary>
    protected bool clickBlock = true;				// Screen clickblock
	
    private bool isOfflineAd = false;
    private AnimationTimer offlineTimer;
    private int countdownSec = 10;
	
	public bool InTransition() {
		return inTransition;
	}
	
	public bool OutTransition() {
		return outTransition;
	}
	
	public bool IsActive() {
		return gameObject.activeInHierarchy;
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
        displayIndex = 0;
        AdLogicComplete(true);
	}
	
	protected virtual IEnumerator ShowNow()
	{
		// Mark screen as not running any more
		inTransition = true;
        clickBlock = true;
        Debug.Log("View ad screen");
        // Subscribing before ShowVideo lets a completion raised during that call still reach
        // AdLogicComplete, which removes the handler again.
        AdLogic.onAdComplete += AdLogicComplete;
        AdLogic.Instance.ShowVideo();
        // Wait a frame
        yield return null;
		
        inTransition = false;
	}

    private void AdLogicComplete(bool showedAdOnline)
    {
        isOfflineAd = false;
        // Unsubscribing first keeps a repeated completion from running this twice; removing a
        // handler that was never added does nothing.
        AdLogic.onAdComplete -= AdLogicComplete;
        Debug.Log("ad complete, show online: " + showedAdOnline);
        if (showedAdOnline)
        {
            StartCoroutine(delayExit(0.2f));
        }
        else if (GameSettings.adShowOffline)
        {
            StartCoroutine(ShowOfflineAd());
        }
        else
        {
            StartCoroutine(delayExitiOS(0.2f));
        }
    }

    private IEnumerator delayExit(float delay)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log("ad delay exit");
        AdEventComplete();
    }
    private IEnumerator delayExitiOS(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Forces portrait orientation before finishing; CloseAds also takes this path.
        Screen.orientation = ScreenOrientation.Portrait;
        AdEventComplete();
    }

    private void OnApplicationPause(bool isPaused)
    {
    }

    private void AdEventComplete()
    {
        if (isOfflineAd)
        {
            adOffline.FadeOut(0.3f);
        }
        txtLoading.FadeOut(0.3f);
        // displayIndex becomes 1 one frame later, after the fades have started.
        StartCoroutine(DelayComplete());
    }

    private IEnumerator DelayComplete()
    {
        // Wait a frame
        yield return null;
        displayIndex = 1;
        yield break;
    }

    private IEnumerator ShowOfflineAd()
    {
        isOfflineAd = true;
        adOffline.gameObject.SetActive(true);
        grid.gameObject.SetActive(false);
        adOffline.FadeIn(0.5f);
        btnClose.FadeOut(0);
        txtCounter.FadeIn(0);
        // Shows countdownSec + 1, that is 11, until the first Update rewrites it.
        txtCounter.text = "" + (countdownSec + 1);

        // The timer is built with countdownSec - 1, that is 9, and Update watches it for
        // completion.
        offlineTimer = new AnimationTimer(countdownSec - 1, 0);
        yield return null;
    }

    public void Update()
    {
        if (offlineTimer != null)
        {
            offlineTimer.Update();
            // The label shows countdownSec minus the rounded-up timer time; for example, a time of
            // 2.4 gives 10 - 3 = 7.
            int seconds = (int)Mathf.Ceil(offlineTimer.time);
            seconds = countdownSec - seconds;
            txtCounter.text = "" + seconds;
            if (offlineTimer.isComplete)
            {
                // Clearing the timer stops this block, then clicks are unblocked and the close
                // button fades in.
                offlineTimer = null;
                clickBlock = false;
                txtCounter.FadeOut(0.3f);
                StartCoroutine(DelayShowClose());
            }
        }
    }

    private IEnumerator DelayShowClose()
    {
        btnClose.FadeIn(0.3f, 0.3f);
        yield return new WaitForSeconds(0.3f);
        ButtonHelper.FixColors(btnClose.gameObject);
    }

	/// <summary>
	/// Immediate hide. Unless it is reached at the end of HideNow, it clears the labels, the close
	/// button and the offline overlay at once. It always resets outTransition, deactivates the
	/// screen and sets the index back to 0.
	/// </summary>
	public void HideFirst()
	{
		// Hide the gameObject
		if(!outTransition) {
            txtLoading.FadeOut(0);
            txtCounter.FadeOut(0);
            btnClose.FadeOut(0);
            adOffline.FadeOut(0);
            adOffline.gameObject.SetActive(false);
		}
		outTransition = false;
		gameObject.SetActive(false);
		displayIndex = 0;
	}
	
	public void Hide()
	{
        // Coroutines cannot start on an inactive object, so a screen that is already hidden is
        // skipped.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(this.HideNow());
        }
	}
	
	protected virtual IEnumerator HideNow()
	{
		// Mark screen as not running any more
		clickBlock = true;
		outTransition = true;

        txtLoading.FadeOut(0.5f);
		// Wait halv a second
		yield return new WaitForSeconds(0.5f);
		
		HideFirst();
	}
	
	public int ScreenIndex() {
		return displayIndex;
	}
	
	public void CloseAds(){

        // Closing is ignored while clicks are blocked or a show is in progress; otherwise it exits
        // with no extra delay.
        if (clickBlock){
            return;
        }
		if(!inTransition) 
            StartCoroutine(this.delayExitiOS(0));
	}
	
	/// <summary>
	/// Each ad button logs its fixed store link and opens it.
	/// </summary>
	public void ClickAdPebble(){
		
		string adURL = string.Empty;
		adURL = "market://details?id=com.example.pebbleuniversefree";

		Debug.Log("Surf to ad link " + adURL);
		Application.OpenURL(adURL);
	}
	
	public void ClickAdFirst(){
		
		string adURL = string.Empty;
		adURL = "https://itunes.apple.com/app/idAPP_STORE_ID_FIRSTLETTER";
		
		Debug.Log("Surf to ad link " + adURL);
		Application.OpenURL(adURL);
	}
	
	public void ClickAdPukk(){
		
		string adURL = string.Empty;

		adURL = "https://itunes.apple.com/app/idAPP_STORE_ID_PUKK";
		Debug.Log("Surf to ad link " + adURL);
		Application.OpenURL(adURL);
	}
	
	public void ClickAd99Rockets(){
		
		string adURL = string.Empty;
		adURL = "https://play.google.com/store/apps/details?id=com.example.rockets99";

		Debug.Log("Surf to ad link " + adURL);
		Application.OpenURL(adURL);
	}
    /// <summary>
    /// The same offline-ad setup as ShowOfflineAd, run only when offline ads are enabled in
    /// GameSettings.
    /// </summary>
    public void startAdd()
    {
        if (GameSettings.adShowOffline)
        {
            isOfflineAd = true;
            adOffline.gameObject.SetActive(true);
            grid.gameObject.SetActive(false);
            adOffline.FadeIn(0.5f);
            btnClose.FadeOut(0);
            txtCounter.FadeIn(0);
            txtCounter.text = "" + (countdownSec + 1);
            offlineTimer = new AnimationTimer(countdownSec - 1, 0);
        }
    }
    /// <summary>
    /// The same ending as AdEventComplete, except that displayIndex is set at once rather than a
    /// frame later.
    /// </summary>
    public void finishAdd()
    {
        if (isOfflineAd)
        {
            adOffline.FadeOut(0.3f);
        }
        txtLoading.FadeOut(0.3f);
        displayIndex = 1;
    }
	
	
}
