/*
 * Runs the in-game HUD, which shows the level number, a fill-based clock and a pause button. Show
 * activates the object and fades the clock, score and pause button in. At the end of the fade it
 * hooks the Android back handler and clears clickBlock. HideNow unhooks that handler, fades the
 * widgets out, then calls HideFirst. Taps go to GameLogic.TriggerRocket. Pause requests from the
 * button, the back key, the TV menu key or an app pause all go through ClickPause.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using DG.Tweening;

public class ScreenHUD : MonoBehaviour, IScreens {
	public UILabel txtScore;
	public UIWidget btnPause;
	public UITexture clock;
	public UITexture clockbg;

	protected bool inTransition = false;
	protected bool outTransition = false;
	
	private GameLogic logic;
   	private bool clickBlock;

	public bool InTransition() {
		return inTransition;
	}
	
	public bool OutTransition() {
		return outTransition;
	}
	
	public bool IsActive() {
		return gameObject.activeInHierarchy;
	}

	void Awake(){
		logic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
		
	}
	
	public void Show() {
		outTransition = false;
		StopCoroutine(HideNow());
		NGUITools.SetActive(gameObject, true);
		StartCoroutine(ShowNow());
	}
	
	protected virtual IEnumerator ShowNow() {
		inTransition = true;

		UpdateHits();
		
		// The clock widgets are hidden first and the fill reset to full, so each show fades them
		// in from nothing over 1.9 seconds. The background only fades toward 0.08.
		clock.FadeOut(0f, 0f);
		clockbg.FadeOut(0f, 0f);
        clock.fillAmount = 1f;
		clock.FadeIn(1.9f, 0f);
		clockbg.FadeTo(0.08f, 1.9f, 0f);
		
		yield return new WaitForSeconds(0.5f);
		
		btnPause.GetComponent<UIWidget>().FadeIn(0.5f, 0f);
		txtScore.GetComponent<UIWidget>().FadeIn(0.5f, 0f);	
		
		yield return new WaitForSeconds(0.5f);
	
		ButtonHelper.FixColors(btnPause.gameObject);
		
		// The back handler is added on every ShowNow and removed at the start of HideNow, so each
		// show must be followed by a hide to keep a single subscription.
		gameObject.GetComponent<AndroidBack>().OnTrigger += new AndroidBack.triggered(OnAndroidBackTrigger);
		clickBlock = false;
		inTransition = false;
	}
	
	/// <summary>
	/// A hide requested while ShowNow is still running is dropped, and the HUD stays visible.
	/// </summary>
	public void HideFirst() {
		if(inTransition)
			return;
		
		if(!outTransition) {
			btnPause.GetComponent<UIWidget>().FadeOut(0f, 0f);
			txtScore.GetComponent<UIWidget>().FadeOut(0f, 0f);
			
		}
		
		outTransition = false;
		gameObject.SetActive(false);
	}
	
	public void Hide() {
		
		// Hide does nothing on an inactive HUD, since a coroutine cannot be started on an inactive
		// object.
		if(gameObject.activeSelf == false)  {
            return;
		}
        
		StartCoroutine(HideNow());
	}
	
	protected virtual IEnumerator HideNow() {
        
		outTransition = true;             
		gameObject.GetComponent<AndroidBack>().OnTrigger -= new AndroidBack.triggered(OnAndroidBackTrigger);
        
		yield return null;
		
		
		btnPause.GetComponent<UIWidget>().FadeOut(0.5f, 0f);
		txtScore.GetComponent<UIWidget>().FadeOut(0.5f, 0f);
		
		yield return new WaitForSeconds(0.5f);

		HideFirst();
	}
	
	public int ScreenIndex() {
		return 0;
	}
	
	public void UpdateHits() {
		// Shows the 1-based level padded to two digits. For example, currentLevel 4 gives "05" and
		// currentLevel 11 gives "12".
		string levelText = (logic.currentLevel + 1).ToString();

		if (logic.currentLevel + 1 < 10) {
			levelText = "0" + levelText;
		}

		txtScore.text = levelText;
	}

	
	/// <summary>
	/// t is the clock's fill fraction: ShowNow starts it at 1, which is a full clock.
	/// </summary>
	public void UpdateTimer(float t) {
		clock.fillAmount = t;
		
	}

	/// <summary>
	/// When the app is paused while the HUD is visible, the pause screen is requested through
	/// ClickPause and its guards.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		Debug.Log ("Pause in screen hud "+ pauseStatus + ", active. " + gameObject.activeInHierarchy);
        if (pauseStatus) {
            if (gameObject.activeInHierarchy) {
				ClickPause();
		    }	
        }

	}
    
    public void BlockClick(bool block) {
        clickBlock = block;
    } 
	
	private void OnTVTrigger(TVInput.TVInputActions key) {
		if (key == TVInput.TVInputActions.Menu) {
			ClickPause();
		} else if (key == TVInput.TVInputActions.Tap || key == TVInput.TVInputActions.Touch) {
			ClickTrigger();
        }
	}
	

	private void OnAndroidBackTrigger() {
		ClickPause();
	}
	
	public void ClickTrigger() {
		logic.TriggerRocket();
	}	

	
	public void ClickPause() {
		Debug.Log ("Click Pause");
		// Pauses only when no transition is running and clicks aren't blocked. clickBlock is set
		// from outside through BlockClick and cleared at the end of ShowNow.
		if(!inTransition && !outTransition) {
            if (!clickBlock) {
                GameLogic logic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
                logic.ShowPause();
            }
		}
	}



    public void hideClock(){
        clock.FadeOut(0.5f, 0f);
        clockbg.FadeOut (0.5f, 0f); 
    }
    
     public void hideClockInstantly(){
        clock.FadeOut(0f, 0f);
        clockbg.FadeOut (0f, 0f); 
    }
    
	public void startAdd(){}
	public void finishAdd(){}
}
