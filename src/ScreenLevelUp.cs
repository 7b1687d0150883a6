/*
 * Shows the end-of-level overlay: a typed "time up" label when GameLogic reports a failed game,
 * otherwise the active block's level word, with running cluster explosions stopped and the block's
 * background plate faded out. Show activates the object and starts ShowNow, which holds
 * inTransition true for one second. Hide starts HideNow, which fades the labels, fades the plate
 * back in, stops explosions again and, after half a second, calls HideFirst to deactivate the
 * object. HideFirst does nothing while inTransition is set.
 */
using UnityEngine;
using System.Collections;

public class ScreenLevelUp : MonoBehaviour, IScreens
{

	public UILabel timeUpText;
	public UILabel levelWordText;
	public GameObject fireworks;
	public ParticleSystem exp1;
	public ParticleSystem exp2;
	protected bool inTransition;
	protected bool outTransition;
    private GameLogic logic;
    private int fadeLetterIndex;

    public int ScreenIndex()
	{
		return 0;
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
		// Resolved once here and dereferenced in Show and HideNow, so a GameLogic must exist in
		// the scene when this object awakes.
		this.logic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
	}
    public void Show()
    {
        outTransition = false;
        StopCoroutine(HideNow());
        NGUITools.SetActive(gameObject, true);
        // Both labels start transparent so only the one chosen below becomes visible.
        timeUpText.alpha = 0f;
        levelWordText.alpha = 0f;

        fireworks.SetActive(false);
        if (logic.failedGame)
        {
            timeUpText.alpha = 1f;
            timeUpText.GetComponent<TypewriterEffect>().ResetToBeginning();
        }
        else
        {
            levelWordText.text = logic.blockActive.getLevelWord();
            levelWordText.alpha = 1f;
            levelWordText.GetComponent<TypewriterEffect>().ResetToBeginning();
            // Explosions left from the finished level are stopped so they do not play behind the
            // level word.
            ClusterExplosion[] activeExplosions = (ClusterExplosion[])FindObjectsOfType(typeof(ClusterExplosion));
            foreach (ClusterExplosion exp in activeExplosions)
            {
                exp.StopAndReturn();
            }
            // The plate fades out over 0.1 s with no delay; HideNow fades it back in.
            logic.blockActive.bgPlate.transform.GetComponent<UITexture>().FadeOut(.1f, 0f);
        }
        StartCoroutine(ShowNow());
    }

	public void Hide()
	{
		// Unity cannot start a coroutine on an inactive GameObject, so hiding an inactive screen
		// is a no-op.
		if(!gameObject.activeSelf)
		{
			return;
		}
		StartCoroutine(HideNow());
	}
	protected virtual IEnumerator ShowNow()
	{
        if (logic.failedGame)
        {
        }

		// The two half-second waits keep inTransition true for one second, during which HideFirst
		// refuses to deactivate.
		inTransition = true;
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.5f);
		inTransition = false;

        yield break;
	}
	public void HideFirst()
	{
		if(inTransition)
		{
			return;
		}
		if(!outTransition)
		{
		}
		outTransition = false;
		this.gameObject.SetActive(false);
	}
	protected virtual IEnumerator HideNow()
    {
        outTransition = true;

        // Waits one frame before starting the fades.
        yield return 0;

        if (this.timeUpText.isActiveAndEnabled)
        {
            this.timeUpText.FadeOut(0.3f, 0f);
        }
        // This check also gates fading the background plate back in over 0.2 s, restoring what
        // Show faded out.
        if (this.levelWordText.isActiveAndEnabled)
        {
            this.levelWordText.FadeOut(0.3f, 0f);
            this.logic.blockActive.bgPlate.transform.GetComponent<UITexture>().FadeIn(.2f, 0f);
        }

        ClusterExplosion[] activeExplosions = (ClusterExplosion[])FindObjectsOfType(typeof(ClusterExplosion));
        foreach (ClusterExplosion exp in activeExplosions)
        {
            exp.StopAndReturn();
        }
        // The 0.5 s wait outlasts the 0.3 s label fades and the 0.2 s plate fade before the object
        // is deactivated.
        yield return new WaitForSeconds(0.5f);

        HideFirst();
		yield break;
	}
	public void startAdd()
	{
		
	}
	public void finishAdd()
	{	
	}
}
