/*
 * Base class for game states that holds the shared GameLogic. Exit clears that reference, so a
 * state must not use logic after it has left.
 */
using UnityEngine;

public class GameBaseState : AbstractState, IState {
    
	protected GameLogic logic;
	
	public GameBaseState(GameLogic pLogic) {
        logic = pLogic;
	}
	
	public override void Enter() {
		base.Enter();
	}
	
	public override void Exit() {
		logic = null;
		base.Exit();
	}

}
