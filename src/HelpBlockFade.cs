/*
 * Fades a help label in and out with a LevelBlock's show and hide events. The label starts
 * transparent; on show it fades in only when the MASTERMODE preference matches the flag set for
 * that mode, and on hide it always fades out.
 */
using UnityEngine;

public class HelpBlockFade : MonoBehaviour
{
	public bool showInNormalmode = false;
	public bool showInMastermode = false;
	private UILabel label;
	public LevelBlock block;

	void Start ()
	{
		label = GetComponent<UILabel> ();
		label.alpha = 0;

		// Without a block nothing subscribes, so the label stays transparent.
		if (block != null) {
			block.onHide += OnHide;
			block.onShow += OnShow;
		}
	}
	
	void OnShow ()
	{
		if (PlayerPrefs.GetInt ("MASTERMODE", 0) == 0 && showInNormalmode) {
			label.FadeIn (0.5f, 1.5f);
		}
		if (PlayerPrefs.GetInt ("MASTERMODE", 0) == 1 && showInMastermode) {
			label.FadeIn (0.5f, 1.5f);
		}
	}

	void OnHide ()
	{
		label.FadeOut (0.5f, 0f);
	}
}
