/*
 * Shows the post-ad screen and waits until it reports index 1 and the two shouldHaveClosedAllAds
 * counters are equal before starting the level again through GameLevelBeginState.
 */
using UnityEngine;

public class GameAdEndState : GameBaseState {

	public GameAdEndState(GameLogic pLogic)
		: base(pLogic) {
	}
	
	public override void Enter() {
		base.Enter();
        Debug.Log("GameAdEndState");
        logic.ShowADEnd();
    }
	
	public override void Update() {
		base.Update();
	}
	
	public override void Exit() {
		base.Exit();
	}
	
    public override IState Transition() {
        if (logic.screenADEnd.ScreenIndex() == 1 && logic.shouldHaveClosedAllAdsTotal == logic.shouldHaveClosedAllAdsCurrentTime)
        {
            return new GameLevelBeginState(logic);
        }
        return base.Transition();

    }
	
}
