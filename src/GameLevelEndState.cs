/*
 * Removes the active block at the end of a level, instantly on a restart and by hiding it
 * otherwise, and blocks HUD clicks. On a restart it waits for the block's out transition, then
 * shows an ad or begins the level again. Otherwise it goes to GameRestartState in debug mode, or
 * to GameLevelUpState once the game is complete or the block has left.
 */
using UnityEngine;

public class GameLevelEndState : GameBaseState {

	public GameLevelEndState(GameLogic pLogic)
		: base(pLogic) {
    }
	
	public override void Enter() 
	{
		base.Enter();

        if (logic.restartingLevel)
        {
            logic.blockActive.InstantDestroy();
        } else
        {
		    logic.blockActive.Hide();
        }

	    logic.screenHUD.BlockClick(true);
    }

	public override void Update() 
	{
		base.Update();
	}
	
	public override void Exit() {
		base.Exit();
	}


    public override IState Transition() 
	{
        if (logic.restartingLevel)
        {
            if (!logic.blockActive.outTransition)
            {
                logic.restartingLevel = false;
                // An ad comes every levelBetweenAd levels when enabled, which needs a non-zero
                // levelBetweenAd. For example, with 3 the ad shows at rocketAdLevel 3, 6 and 9.
                // GameAdContinue makes the ad state resume the level afterwards.
                if (logic.rocketAdLevel % logic.levelBetweenAd == 0 && GameSettings.adBetweenLevels)
                {
                    GameSettings.Instance.GameAdContinue = true;
                    logic.screenPause.Hide();
                    return new GameAd(logic);
                } else
                {
                    return new GameLevelBeginState(logic);
                }
            }

        } else
        {

            if (GameSettings.Instance.IsDebugMode) {
                return new GameRestartState(logic);
            } else if ( logic.CheckGameComplete() ) {
                return new GameLevelUpState(logic);
            } else if ( !logic.blockActive.outTransition ) {
                return new GameLevelUpState(logic);
            }   

        }

        return base.Transition();
    }
}
