/*
 * Fades a blocking overlay in and out. Show activates the child texture and fades the whole object
 * in. Hide fades it out over 0.3 seconds, then HideFirst resets both transition flags and
 * deactivates the texture.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using I2.Loc;


public class ScreenBuyBlock : MonoBehaviour {
	protected bool inTransition = false;
	protected bool outTransition = false;
	private UIWidget block;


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

        // Awake must run before Show or HideFirst, because both use block. The first UITexture
        // found under this object is the one used.
        block = gameObject.GetComponentInChildren<UITexture>();
	}

	
	public void Show() {
        block.gameObject.SetActive (true);
		StartCoroutine(ShowNow());
	}
	
	protected virtual IEnumerator ShowNow() {
		inTransition = true;


        TweenAlpha.Begin (gameObject, 0.5f, 1f, 0f);

		yield return null;
		inTransition = false;

	}
	public void HideFirst() {

        TweenAlpha.Begin (gameObject, 0.0f, 0f, 0f);

		inTransition = false;
		outTransition = false;
        block.gameObject.SetActive (false);
	}
	public void Hide() {
		StartCoroutine(HideNow());
	}
	protected virtual IEnumerator HideNow() {
		outTransition = true;
        TweenAlpha.Begin (gameObject, 0.3f, 0f, 0f);
		yield return new WaitForSeconds(0.3f);
		HideFirst();
	}
	public void startAdd(){}
	public void finishAdd(){}
}
