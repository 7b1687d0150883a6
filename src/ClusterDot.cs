/*
 * Animates one dot's local scale with iTween: Awake makes the widget pixel perfect and collapses
 * it to zero, Show grows it to one after a random delay, and each finished tween calls
 * UpdateScale, which starts another whose length depends on speed. Hide stops that loop and
 * shrinks the dot, at once and quicker when exploding.
 */
using UnityEngine;

public class ClusterDot : MonoBehaviour 
{
	UIWidget sprite;

	bool flag;
	public moveSpeed speed = moveSpeed.Normal;

	public enum moveSpeed 
	{
		Fast,
		Normal,
		Slow
	}

	void Awake()
	{
		MakePixelPerfectNow ();

		// Zero scale keeps the dot invisible until Show runs.
		transform.localScale = Vector3.zero;
	}

	void fetchSprite()
	{
		sprite = gameObject.GetComponent<UIWidget>();
	}

	void OnEnable ()
	{
	}

	void OnDisable()
	{
	}

	public void UpdateScale()
	{

		float scaleValue;
		if (flag) {
			flag = false;
			// Both branches use the range 1 to 1, so the target scale is always 1 and flag only
			// alternates.
			scaleValue = Random.Range (1.0f, 1f);
		} else {
			flag = true;
			scaleValue = Random.Range (1.0f, 1f);
		}

		float timeValue = 1.0f;

		switch (speed) 
		{
			case moveSpeed.Fast:
			{
				timeValue = Random.Range (0.6f, 0.9f);
				break;
			}
			case moveSpeed.Normal:
			{
				timeValue = Random.Range (1.6f, 2.2f);
				break;
			}
			case moveSpeed.Slow:
			{
				timeValue = Random.Range (3.0f, 4.0f);
				break;
			}
		}

		Vector3 theScale = new Vector3 (scaleValue, scaleValue, scaleValue);
		// Named scale and calling UpdateScale on completion, this tween repeats until Hide stops
		// it by that name.
		iTween.ScaleTo (gameObject, iTween.Hash("name", "scale", "islocal", true, "scale", theScale, "time", timeValue, "easetype", "linear", "oncomplete", "UpdateScale", "oncompletetarget", gameObject));
	}

	public void MakePixelPerfectNow()
	{
		if (sprite == null)
			fetchSprite ();

		sprite.MakePixelPerfect ();
	}
	
	public void Show()
	{
		flag = Random.Range (0, 2) > 0 ? true : false;
		float delay = Random.Range (0.1f, 0.5f);
		float time = 0.5f;
		iTween.ScaleTo (gameObject, iTween.Hash("name", "scale", "islocal", true, "scale", Vector3.one, "time", time, "delay", delay, "easetype", "easeInOutCubic", "oncomplete", "UpdateScale", "oncompletetarget", gameObject));
	}
	
	public void Hide(bool explode = false)
	{
		iTween.StopByName (gameObject, "scale");
		float delay = Random.Range (0.1f, 0.3f);
		float time = Random.Range (0.3f, 0.5f);
		if (explode)
		{
			delay = 0f;
			time = 0.20f;
		}
		iTween.ScaleTo (gameObject, iTween.Hash("name", "scale", "islocal", true, "scale", Vector3.zero, "time", time, "delay", delay, "easetype", "easeInOutCubic"));
	}
}
