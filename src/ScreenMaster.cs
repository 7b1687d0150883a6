/*
 * Master-mode screen that shows rocket widgets in left/right pairs. Show reads the MASTERMODE
 * preference, and ShowNow fades the pairs in with staggered delays: pairs up to the index from
 * MasterIndexUtil become fully opaque and later pairs become dimmed. The clickBlock and
 * inTransition flags gate the back-button and TV handlers. The AndroidBack subscription is added
 * at the end of ShowNow and removed at the start of HideNow. ClickSwapMode toggles the preference
 * between 0 and 1; if the stored mode differs from the one read at Show, HideNow resets the game
 * through GameLogic before fading out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenMaster : MonoBehaviour, IScreens
{
    //transition
	protected bool inTransition;
	protected bool outTransition;
	protected bool clickBlock;

	/// <summary>
	/// Reset to 0 on every Show and returned by ScreenIndex.
	/// </summary>
	protected int displayIndex;

	/// <summary>
	/// Snapshot of MASTERMODE taken at Show; HideNow compares it with the current preference to
	/// detect a mode change.
	/// </summary>
	protected int startGameMode;
	/// <summary>
	/// D-pad cursor, kept within 0 to masterRocketsList.Count - 1 by the up and down branches.
	/// </summary>
	int posItemIndex;

	public GameObject widgetDefault;
	public GameObject widgetTV;
	public GameObject widgetTVTitle;

	/// <summary>
	/// The active widget set, read as consecutive left/right pairs; Awake assigns the default set.
	/// </summary>
	UIWidget[] masterRockets;
	public UIWidget[] masterRocketsDefault;
	public UIWidget[] masterRocketsTV;
	public List<Transform> masterRocketsList;

	public int ScreenIndex()
	{
		return displayIndex;
	}
	public bool InTransition()
	{
		return inTransition;
	}
	public bool OutTransition()
	{
		return outTransition;
	}
	public bool IsActive()
	{
		return this.gameObject.activeInHierarchy;
	}
	void Awake()
	{
		masterRockets = masterRocketsDefault;
		widgetDefault.SetActive (true);
		widgetTV.SetActive (false);
	}
	public void Show()
	{
		this.gameObject.SetActive(true);
		displayIndex = 0;
		startGameMode = PlayerPrefs.GetInt("MASTERMODE", 0);
		UpdateMode(startGameMode);
		StartCoroutine(ShowNow());
	}
	protected virtual IEnumerator ShowNow()
	{
		inTransition = true;
		clickBlock = true;

		int index = 0;
		int section = MasterIndexUtil.GetIndex ();

		// Runs Length/2 times, so with an odd length the last widget is never touched. With 6
		// widgets, the pairs (0,1), (2,3) and (4,5) get delays of 0, 0.1 and 0.2 s; with section
		// 1, the first two pairs fade to full alpha and the third to 0.4.
		for (int i = 0; i < masterRockets.Length/2; i++)
		{
			int itemIndex = i * 2;
			UIWidget itemL = masterRockets [itemIndex];
			UIWidget itemR = masterRockets [itemIndex+1];

			itemL.gameObject.SetActive (true);
			itemR.gameObject.SetActive (true);

			itemL.alpha = 0f;
			itemR.alpha = 0f;

			if (index <= section)
			{
				itemL.FadeIn (0.4f, 0.1f*index);
				itemR.FadeIn (0.4f, 0.1f*index);
			}
			else
			{
				itemL.FadeTo (0.4f, 0.4f, 0.1f*index);
				itemR.FadeTo (0.4f, 0.4f, 0.1f*index);
			}

			index++;
		}

		// The panel tween lasts 0.5 s, but the coroutine yields only one frame before unblocking
		// input.
		TweenAlpha.Begin(this.gameObject, 0.5f, 1f, 0.0f);
		yield return 0;

		// Each Show subscribes once and each HideNow unsubscribes once, so Show and Hide must
		// alternate to avoid a duplicate handler.
		this.gameObject.GetComponent<AndroidBack>().OnTrigger += OnAndroidBackTrigger;
		clickBlock = false;

		inTransition = false;

		Debug.Log ("Screen master: Show");
        yield break;
	}
	public void HideFirst()
	{

        if (!outTransition)
		{
			// When HideFirst is called without HideNow, the panel is forced transparent so the
			// next Show fades in from zero.
			this.gameObject.GetComponent<UIPanel>().alpha = 0f;
		}
		outTransition = false;
		this.gameObject.SetActive(false);
	}
	public void Hide()
	{
		StartCoroutine(HideNow());
	}
	protected virtual IEnumerator HideNow()
	{
        clickBlock = true;
        outTransition = true;
        // Blocking clicks and unsubscribing first stops back presses from re-entering while the
        // panel fades out.
        this.gameObject.GetComponent<AndroidBack>().OnTrigger -= OnAndroidBackTrigger;

		// The reset happens only when the mode has been toggled an odd number of times since Show;
		// toggling twice returns to the start mode and skips the reset.
		if (startGameMode != PlayerPrefs.GetInt("MASTERMODE", 0)) 
		{
			GameLogic logic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
			logic.ResetGame (false);
		}

		TweenAlpha.Begin(this.gameObject, 0.5f, 0f, 0.0f);
		yield return new WaitForSeconds(0.5f);

		Debug.Log ("Screen master: Hide");

		HideFirst();
        yield break;
	}

	private void OnAndroidBackTrigger()
	{
        // Back presses are ignored while showing or after a close click.
        if(this.inTransition || clickBlock)
        {
            return;
        }
		ClickClose();
	}
	void OnTVTrigger(TVInput.TVInputActions key)
	{
		Debug.Log ("click: "+key +" , in: "+inTransition+ ", bl: "+clickBlock);
		if(this.inTransition || clickBlock)
		{
			return;
		}

		if (key == TVInput.TVInputActions.Tap || key == TVInput.TVInputActions.Menu) 
		{
			ClickClose ();
		} 
		else if (key == TVInput.TVInputActions.dPadUp) 
		{
			posItemIndex -= 1;
			if (posItemIndex < 0) 
			{
				posItemIndex = 0;
			}
			UpdateSelection();
		} 
		else if (key == TVInput.TVInputActions.dPadDown) 
		{
			posItemIndex += 1;
			if (posItemIndex >= masterRocketsList.Count) 
			{
				posItemIndex = masterRocketsList.Count - 1;
			}
			UpdateSelection();
		}
	}
	void UpdateSelection()
	{
	}
	public void ClickClose()
    {
        // Setting clickBlock first makes the back and TV handlers ignore input while the hide
        // runs.
        clickBlock = true;
        SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, 0.2f);
		Hide();
	}


	public void ClickSwapMode()
	{
        int setMode;
		// A stored 0 becomes 1; any other value becomes 0.
		if (PlayerPrefs.GetInt ("MASTERMODE", 0) == 0) 
		{
			setMode = 1;
		} 
		else 
		{
			setMode = 0;
		}
		PlayerPrefs.SetInt ("MASTERMODE", setMode);

		SoundEffectPlayer.Instance.PlayWithCooldown(.03f, PrefabAudioManager.Instance.click, SoundEffectChannels.Game, 0.2f);
		UpdateMode (setMode);
	}
	private void UpdateMode(int setMode)
	{
	}
	public void startAdd()
	{
		
	}
	public void finishAdd()
	{	
	}
}
