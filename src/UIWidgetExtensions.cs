using UnityEngine;

/// <summary>
/// Alpha fades on any widget through NGUI's TweenAlpha on the widget's object. A time and delay of
/// 0 set the alpha at once (and stop a fade still running on it).
/// </summary>
public static class UIWidgetExtensions
{
	public static void FadeIn(this UIWidget widget, float time, float delay = 0f)
	{
		FadeTo(widget, 1f, time, delay, null);
	}

	public static void FadeOut(this UIWidget widget, float time, float delay = 0f)
	{
		FadeTo(widget, 0f, time, delay, null);
	}

	/// <summary>
	/// The callback, if any, runs once when this fade reaches its alpha.
	/// </summary>
	public static void FadeTo(this UIWidget widget, float alpha, float time, float delay = 0f, EventDelegate.Callback callback = null)
	{
		if (time <= 0f && delay <= 0f) {
			TweenAlpha running = widget.GetComponent<TweenAlpha>();
			if (running != null) {
				running.enabled = false;
			}
			widget.alpha = alpha;
			if (callback != null) {
				callback();
			}
			return;
		}

		TweenAlpha tween = TweenAlpha.Begin(widget.gameObject, time, alpha, delay);
		if (callback != null) {
			EventDelegate.Callback once = null;
			once = delegate() {
				EventDelegate.Remove(tween.onFinished, once);
				callback();
			};
			EventDelegate.Add(tween.onFinished, once);
		}
	}
}
