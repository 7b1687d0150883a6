/*
 * Pause overlay. Showing it fades the panel in and ramps AudioListener.volume from 1 to 0 over 0.6
 * s, with iTween calling updateSound. Hiding it hides an ad, ramps the volume back to 1 and fades
 * the panel out before deactivation. The back button and ClickHide do not hide the screen
 * themselves; they ask GameLogic to show the HUD, and only when no transition is running.
 */
using UnityEngine;
using System.Collections;

public class ScreenPause : MonoBehaviour, IScreens {
	public UIWidget btn;
	public UILabel txtInfo;
	protected bool inTransition;
	protected bool outTransition;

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
    public void Show()
    {
        this.gameObject.SetActive(true);
        StartCoroutine(ShowNow());
    }
    protected virtual IEnumerator ShowNow()
    {
        inTransition = true;
        // iTween calls the method named by the "onupdate" string with each interpolated value, so
        // the string must match updateSound exactly.
        iTween.ValueTo(this.gameObject,iTween.Hash("from",1.0f,"to",0.0f,"time", 0.6f,"onupdate","updateSound"));
        int tIndex = Random.Range(0,10);

        TweenAlpha.Begin(this.gameObject, 0.5f, 1f, 0.0f);
        yield return new WaitForSeconds(0.5f);
        // Subscribed only after the 0.5 s fade-in, so a back press during the fade does nothing.
        this.gameObject.GetComponent<AndroidBack>().OnTrigger += OnAndroidBackTrigger;
        inTransition = false;
        yield break;
	}
    void updateSound(float val)
    {
        // Sets the global listener volume, which affects all audio in the scene.
        AudioListener.volume = val;
    }
	public void HideFirst()
	{

        if (!outTransition)
		{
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
        outTransition = true;
        AdLogic.Instance.HideAd();
        this.gameObject.GetComponent<AndroidBack>().OnTrigger -= OnAndroidBackTrigger;
        // The reverse ramp starts before the 0.1 s wait, so the sound returns while the panel
        // fades out.
        iTween.ValueTo(this.gameObject,iTween.Hash("from",0.0f,"to",1.0f,"time", 0.6f,"onupdate","updateSound"));
        yield return new WaitForSeconds(0.1f);

		TweenAlpha.Begin(this.gameObject, 0.5f, 0f, 0.0f);
		yield return new WaitForSeconds(0.5f);

		HideFirst();
        yield break;
	}
	public int ScreenIndex()
	{
		return 0;
	}
	private void OnAndroidBackTrigger()
	{
        ClickHide();
    }
    private void OnTVTrigger(TVInput.TVInputActions key)
	{
        if (key == TVInput.TVInputActions.Menu) 
		{
			ClickHide ();
		}
	}

    public void ClickHide()
    {
        // Clicks during either transition are ignored.
        if (inTransition || outTransition)
        {

        }
        else
        {
            GameLogic logic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
            // Closing is delegated to GameLogic.ShowHUD rather than calling Hide directly.
            logic.ShowHUD();
        }
    }

    public void restartButton()
    {
        GameLogic logic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
        // The background plate is made fully opaque only when one exists.
        if(logic.blockActive.bgPlate != null)
        {
            logic.blockActive.bgPlate.sprite.alpha = 1.0f;
        }
        // This method changes no screen state itself; it only bumps rocketAdLevel and sets
        // restartingLevel for GameLogic to act on.
        logic.rocketAdLevel++;
        logic.restartingLevel = true;
    }

    public void startAdd()
	{
		
	}
	public void finishAdd()
	{	
	}
}
