/*
 * Drives one level of play: Enter loads the block's time limit, hooks each rocket's success and
 * failure callbacks and focuses the first rocket. Update counts the timer down unless the game is
 * paused or won and reports the remaining fraction to the HUD. The rocket callbacks count hits,
 * detect a cleared level and move focus on. Transition leaves for GameLevelEndState on success,
 * timeout or restart, advancing currentLevel only on success.
 */
using UnityEngine;

public class GamePlayState : GameBaseState
{
	int rocketItems = 0;
	int rocketHits = 0;
	bool hasHitRocket = false;
	
	bool hasSuccessLevel = false;

	/// <summary>
	/// Placeholder; Enter replaces it with the active block's timeLimit.
	/// </summary>
	float timerCountDown = 100;

	public GamePlayState (GameLogic pLogic) : base (pLogic)
	{
	}
	
	public override void Enter ()
	{
		base.Enter ();

		timerCountDown = logic.blockActive.timeLimit;
		
		foreach (IRocket rocket in logic.rocketList)
		{
			((Rocket)rocket).OnSuccess = new Rocket.OnRocketDelegate (OnRocketSuccess);
			((Rocket)rocket).OnFailed = new Rocket.OnRocketDelegate (OnRocketFailed);
		}
		
		
		rocketItems = logic.rocketList.Count;
		logic.SetActiveRocket( true );

	}
	
	private void OnRocketSuccess (Rocket rocket)
	{
		rocketHits++;
		// RocketMultiple hits raise this state's counter but not the score, and they neither move
		// focus nor check for a cleared level.
		if (rocket is RocketMultiple) {
			return;
		}

		// Unity's bool conversion catches a GameLogic that was destroyed while a rocket callback
		// was still pending.
		if (!((UnityEngine.Object) logic)) {
			Debug.LogError ("logic no longer exists");
			return;
		}
		logic.rocketHits++;
		FriendBeatLogic.Instance.UpdateMyPosition(logic.rocketHits);
		
		
		hasHitRocket = true;

		
		// The level succeeds when no cluster is left unhit; for example, three clusters with two
		// hit leave clusterLeft at 1, so play goes on.
		int clusterLeft = 0;
		foreach (Cluster cluster in logic.clusterList)
		{
			if (!cluster.isHit)
			{
				clusterLeft++;
			}
		}
		
		if (clusterLeft == 0)
		{
			hasSuccessLevel = true;
		}
		else
		{

			// The spent rocket is moved far off screen before the next one is activated.
			var outside = new Vector3 (5000, 5000, rocket.transform.position.z);
			rocket.transform.position = outside;

			logic.SetActiveRocket(false);

		}
	}
	
	private void OnRocketFailed (Rocket rocket)
	{

		if (rocket != null && logic != null) {
			rocket.gameObject.SetActive( false );

			var outside = new Vector3 (5000, 5000, rocket.transform.position.z);
			rocket.transform.position = outside;

			logic.SetActiveRocket(false);
		}
	}

	public override void Update ()
	{
		// The timer stops while the pause screen is current or once the level is won.
		if (logic.screenCurrent != logic.screenPause && !hasSuccessLevel) {
			timerCountDown -= Time.deltaTime;
			logic.blockActive.currentLeveltimerCountDown = timerCountDown;
			if (timerCountDown <= 0) {
				timerCountDown = 0;
				// The HUD gets the remaining fraction: 15 s left of a 60 s limit gives 0.25, and a
				// negative countdown is clamped to 0 first.
				logic.screenHUD.UpdateTimer (timerCountDown / logic.blockActive.timeLimit);
			} else {
				logic.screenHUD.UpdateTimer (timerCountDown / logic.blockActive.timeLimit);
			}

			if (timerCountDown <= 0) {
				logic.failedGame = true;
			}

			base.Update ();
		}

		// The HUD refresh is moved from the callback to the next Update.
		if (hasHitRocket)
		{
			hasHitRocket = false;
			
			logic.UpdateHUD ();
		}

	}
	
	public override IState Transition ()
	{
		if (hasSuccessLevel || logic.failedGame || logic.restartingLevel)
		{
			// A restart ends the level without changing currentLevel or sending analytics.
			if (!logic.restartingLevel) {
				if (hasSuccessLevel){
					++logic.currentLevel;
					logic.AZAnalytics.SendLevelSuccessEvent ();
				}else{
					SoundEffectPlayer.Instance.PlayWithCooldown(1.5f, PrefabAudioManager.Instance.gameFail, SoundEffectChannels.GameFail, 0.3f);
					logic.AZAnalytics.SendLevelFailedEvent ();
				}
			}
			return new GameLevelEndState (logic);
		}
		
		return base.Transition ();
	}
}
