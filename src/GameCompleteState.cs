/*
 * Acts as the final state after the last level. It plays the win sound, triggers the first
 * CompleteExplosion found among all loaded objects and shows the completion screen. It adds no
 * transition of its own.
 */
using UnityEngine;

public class GameCompleteState : GameBaseState {

    public GameCompleteState(GameLogic pLogic)
        : base(pLogic) {
    }

    public override void Enter() {
        base.Enter();

        SoundEffectPlayer.Instance.PlayWithCooldown(
			0.03f, 
            PrefabAudioManager.Instance.gameWin, 
            SoundEffectChannels.Game
        );

        //gameObject with lots of signal connections, can't pool solution with resourcepool
        CompleteExplosion[] explosions = Resources.FindObjectsOfTypeAll(typeof(CompleteExplosion)) as CompleteExplosion[];
        // FindObjectsOfTypeAll also returns inactive objects, so a disabled explosion is still
        // found, but at least one must exist or this indexing throws.
        explosions[0].explode();

        logic.ShowComplete();
		        
    }
    
    public override IState Transition() {
        return base.Transition();
    }

}
