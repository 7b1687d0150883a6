// Stand-in for the NGUI widget kit's tweens (alpha, scale) and for the game's changed typewriter
// effect (not NGUI itself): plain per-frame animation driven by Update.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Animates a factor from 0 to 1 (forward) or back to 0 (reverse) over duration seconds,
/// after delay; runs onFinished when it gets there and disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public float tweenFactor;
	float mDirection = 1f;
	float mWait;

	public void PlayForward() { Play(1f); }
	public void PlayReverse() { Play(-1f); }

	void Play(float direction)
	{
		mDirection = direction;
		mWait = 0f;
		enabled = true;
	}

	/// <summary>Back to the start (factor 0, forward, delay again) without applying it.</summary>
	public void ResetToBeginning()
	{
		tweenFactor = 0f;
		mDirection = 1f;
		mWait = delay;
	}

	void Update()
	{
		float dt = Time.deltaTime;
		if (mWait > 0f)
		{
			mWait -= dt;
			if (mWait > 0f) return;
			dt = -mWait;
		}
		tweenFactor = duration > 0f ? Mathf.Clamp01(tweenFactor + mDirection * dt / duration) : (mDirection > 0f ? 1f : 0f);
		Sample(tweenFactor);
		if ((mDirection > 0f && tweenFactor >= 1f) || (mDirection < 0f && tweenFactor <= 0f))
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void Sample(float factor);

	/// <summary>Gets or adds the tweener on go and restarts it forward; a duration of 0 (with no
	/// delay) applies the end at once and leaves it disabled.</summary>
	protected static T Restart<T>(GameObject go, float duration, float delay) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.delay = delay;
		comp.ResetToBeginning();
		comp.enabled = true;
		return comp;
	}

	protected void FinishIfInstant()
	{
		if (duration > 0f || delay > 0f) return;
		tweenFactor = 1f;
		Sample(1f);
		enabled = false;
	}
}

/// <summary>Tweens the alpha of the widget (or else the panel) on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.alpha;
			UIPanel p = GetComponent<UIPanel>();
			return p != null ? p.alpha : 1f;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) { w.alpha = value; return; }
			UIPanel p = GetComponent<UIPanel>();
			if (p != null) p.alpha = value;
		}
	}

	protected override void Sample(float f)
	{
		value = f >= 1f ? to : f <= 0f ? from : from + (to - from) * f;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
	{
		TweenAlpha comp = Restart<TweenAlpha>(go, duration, delay);
		comp.from = comp.value;
		comp.to = alpha;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>Tweens the local scale of its object.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void Sample(float f)
	{
		value = f >= 1f ? to : f <= 0f ? from : Vector3.Lerp(from, to, f);
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Restart<TweenScale>(go, duration, 0f);
		comp.from = comp.value;
		comp.to = scale;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>The game's typewriter: ResetToBeginning types the label's text in (charsPerSecond),
/// holds it for holdTime, then takes the letters away from the left, one every fadeStepTime;
/// fadingLetterIndex counts the letters taken so far.</summary>
public class TypewriterEffect : MonoBehaviour
{
	const float charsPerSecond = 20f;
	const float holdTime = 1f;
	const float fadeStepTime = 0.07f;
	public int fadingLetterIndex;

	string mFullText = "";
	string mWritten;
	int mPhase; // 0 idle, 1 typing, 2 holding, 3 fading
	float mTime;

	public void ResetToBeginning()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null) return;
		if (mWritten == null || label.text != mWritten) mFullText = label.text;
		fadingLetterIndex = 0;
		mTime = 0f;
		mPhase = 1;
		Write(label, "");
	}

	void Write(UILabel label, string text)
	{
		label.text = text;
		mWritten = text;
	}

	void Update()
	{
		if (mPhase == 0) return;
		UILabel label = GetComponent<UILabel>();
		if (label == null) return;
		mTime += Time.deltaTime;
		int length = mFullText.Length;
		if (mPhase == 1)
		{
			int shown = Mathf.Min(length, Mathf.FloorToInt(mTime * charsPerSecond));
			Write(label, mFullText.Substring(0, shown));
			if (shown >= length) { mPhase = 2; mTime = 0f; }
		}
		else if (mPhase == 2)
		{
			if (mTime >= holdTime) { mPhase = 3; mTime = 0f; }
		}
		else if (fadingLetterIndex >= length) mPhase = 0;
		else if (mTime >= fadeStepTime)
		{
			mTime -= fadeStepTime;
			fadingLetterIndex++;
			Write(label, mFullText.Substring(fadingLetterIndex));
			if (fadingLetterIndex >= length) mPhase = 0;
		}
	}
}
