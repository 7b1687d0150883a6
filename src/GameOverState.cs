/*
 * Game state entered once a level has ended: a failed game counts toward the ad cadence, and then
 * the score screen is shown. Transition waits for the score screen's animations to finish and acts
 * on the index it reports: 1 replays or first plays an ad, 2 continues the level, 3 restarts
 * without replay, and 4 continues, possibly after an ad.
 */
using UnityEngine;

public class GameOverState : GameBaseState
{
	bool showAdNow = false;

	public GameOverState (GameLogic pLogic) : base (pLogic)
	{
	}
	
	public override void Enter ()
	{
		base.Enter ();

		if (logic.failedGame) {
			logic.rocketAdLevel++;
			// Example: with levelBetweenAd 3, the 3rd, 6th and 9th failures give 0 and flag an ad,
			// provided adBetweenLevels is on and RemoveAds is 0.
			int level = logic.rocketAdLevel % logic.levelBetweenAd;			
			if (level == 0 && GameSettings.adBetweenLevels & PlayerPrefs.GetInt ("RemoveAds") == 0)
			{
				showAdNow = true;
				logic.ShowScore ();
			}
			else
			{
				logic.ShowScore ();
			}
			Debug.Log ("Show ad level: " + logic.rocketAdLevel + ", between: " + logic.levelBetweenAd + ", index: " + level + ", showAdNow: " + showAdNow);
		} else {
			logic.ShowScore ();
		}
	}
		
	
	public override IState Transition ()
	{
		// While the score screen animates in or out, the state stays where it is.
		if (logic.screenScore.OutTransition () || logic.screenScore.InTransition ())
		{
			return base.Transition ();
		}
		if (logic.screenScore.ScreenIndex () == 1)
		{
			if (showAdNow && PlayerPrefs.GetInt ("RemoveAds") == 0)
			{
				logic.HideScore ();
				GameSettings.Instance.GameAdContinue = true;
				return new GameAd (logic);
			}
			else
			{
				GameSettings.Instance.GameReplay = true;
				return new GameRestartState (logic);
			}
		}
		else if (logic.screenScore.ScreenIndex () == 2)
		{
			// Continuing clears failedGame and sets purchaseContinueGame before returning to
			// GameLevelBeginState.
			logic.failedGame = false;
			logic.purchaseContinueGame = true;
			return new GameLevelBeginState (logic);
		}

		else if (logic.screenScore.ScreenIndex () == 3)
		{
			GameSettings.Instance.GameReplay = false;
			return new GameRestartState (logic);
		}

		else if (logic.screenScore.ScreenIndex () == 4)
		{
			// With adWhenSave on and ads not removed, the continue first goes through GameAd with
			// GameAdContinue set.
			if (GameSettings.adWhenSave & PlayerPrefs.GetInt ("RemoveAds") == 0)
			{
				logic.HideScore ();
				GameSettings.Instance.GameAdContinue = true;
				return new GameAd (logic);
			}

			logic.failedGame = false;
			logic.purchaseContinueGame = true;
			return new GameLevelBeginState (logic);
		}
		
		return base.Transition ();
	}
}
