/*
 * Acts as the entry state. It shows the home screen unless debug or replay mode is on, then moves
 * to GameLevelBeginState right away on a replay, or once the home screen reports index 2.
 */
using UnityEngine;

public class GameBootState : GameBaseState {
	
	public GameBootState(GameLogic pLogic)
        : base(pLogic) 
    {
    }

	public override void Enter() 
    {
		base.Enter();
        if (!GameSettings.Instance.IsDebugMode && !GameSettings.Instance.GameReplay) logic.ShowHomeScreen();
	}
    
    public override IState Transition() 
    {
        if (GameSettings.Instance.GameReplay) return new GameLevelBeginState(logic);
        // At home screen index 1, or in debug mode, the home screen is hidden once its out
        // transition has ended, and only the base transition result is returned this frame.
        if(logic.screenHome.ScreenIndex() == 1 || GameSettings.Instance.IsDebugMode)
        {
            if (!logic.screenHome.OutTransition())
            {
                logic.HideHomeScreen();
                return base.Transition();
            }
        }

        if (logic.screenHome.ScreenIndex() == 2)
            return new GameLevelBeginState(logic);
        return base.Transition();
    }
}
