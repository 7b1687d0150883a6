using UnityEngine;
using System.Collections;

public class ScreenADEnd : MonoBehaviour, IScreens  {
	// Prefab
	protected int _screenIndex;
	
	protected bool inTransition = false;			// Screen is InTransition
	protected bool outTransition = false;			// Screen is OutTransition
	protected bool clickBlock = true;				// Screen clickblock
	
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
		_screenIndex = 0;
        Debug.Log("show ad end");
		// Make sure screen is enabled
		gameObject.SetActive(true);
		
		// Once shown, the screen closes itself through delayFinished about 2.5 s later.
		StartCoroutine( this.ShowNow() );
		
	}
	
	protected virtual IEnumerator ShowNow()
	{
		// Mark screen as not running any more
		inTransition = true;
		clickBlock = true;

		// Fades to full alpha over 0.5 s.
		TweenAlpha.Begin(gameObject, 0.5f, 1f, 0f);
		
		// Wait halv a second
		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine( this.delayFinished() );

		inTransition = false;
		// Cleared after the fade, so the CloseScreen call from delayFinished two seconds later
		// gets through.
		clickBlock = false;
	}

    private IEnumerator delayFinished()
    {
        yield return new WaitForSeconds(2f);
        CloseScreen();
    }
	
	public void HideFirst()
	{
		// Hide the gameObject
		if(!outTransition) {
            // Drops alpha to zero at once when hidden without the fade-out.
            TweenAlpha.Begin(gameObject, 0f, 0f, 0f);
		}
		
		outTransition = false;
		gameObject.SetActive(false);
	}
	
	public void Hide()
	{
        StopCoroutine ("delayFinished");
		StartCoroutine( this.HideNow() );
	}
	
	protected virtual IEnumerator HideNow()
	{
		// Mark screen as not running any more
		clickBlock = true; 
		outTransition = true;

        TweenAlpha.Begin(gameObject, 0.5f, 0f, 0f);
        
        // Wait halv a second
        yield return new WaitForSeconds(0.5f);
		HideFirst();
	}
	
	public int ScreenIndex() {
		return _screenIndex;
	}
	
	public void CloseScreen(){

        // Ignored while clicks are blocked or a transition is running; otherwise ScreenIndex
        // becomes 1.
        if (clickBlock)
        {
            return;
        }
        Debug.Log("CLICK " + inTransition);
		if(!inTransition) 
            _screenIndex = 1;
	}
    public void startAdd()
    {

    }
    public void finishAdd()
    {
        
    }
	
	
}
