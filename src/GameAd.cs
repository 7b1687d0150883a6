/*
 * Hides the HUD and opens the ad screen once the HUD has left. When the ad screen reports index 1,
 * it either continues the current level through GameAdEndState or moves on to GameLevelUpState,
 * depending on GameSettings.GameAdContinue.
 */
using UnityEngine;

public class GameAd : GameBaseState {

    AnimationTimer timer;
    private bool hasOpenAd;

    public GameAd(GameLogic pLogic)
        : base(pLogic) {
    }

    public override void Enter() {

        Debug.Log("ad state enter");
        base.Enter();
        hasOpenAd = false;
        logic.HideHUD();
    }

    public override IState Transition() {
        // The ad opens only after the HUD's out transition is done or the HUD is inactive, and
        // hasOpenAd stops it from opening again on later frames.
        if (!logic.screenHUD.OutTransition() || !logic.screenHUD.gameObject.activeInHierarchy) {
            if (!hasOpenAd) {
                hasOpenAd = true;
                logic.ShowAD();
            }
        }

        if (hasOpenAd && (logic.screenAD.ScreenIndex() == 1)) {
            
            if (GameSettings.Instance.GameAdContinue) {
                // The flag is consumed here so a later ad does not continue the level by accident.
                GameSettings.Instance.GameAdContinue = false;

                // The current level is saved unless master mode is on, and the debug master flag
                // overrides that check.
                if (GameSettings.IAPDebugModeMaster || PlayerPrefs.GetInt("MASTERMODE", 0) == 0) {
                    PlayerPrefs.SetInt("LEVEL_CURRENT", logic.currentLevel);
                }

                logic.failedGame = false;
                // GameLevelBeginState reads this flag to reuse the active block instead of
                // selecting a new one.
                logic.purchaseContinueGame = true;
                return new GameAdEndState(logic);
            } else {
                return new GameLevelUpState(logic);
            }

        }
        return base.Transition();

    }

}
