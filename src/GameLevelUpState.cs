/*
 * Shows the level-up screen and runs a timer of 3 seconds plus 0.07 seconds per letter of the
 * block's level word. While it runs, each newly faded letter of the typewriter label sets off a
 * pooled explosion and a sound at an estimated letter position. Half a second before the end, the
 * HUD and the level-up screen are hidden. When the timer completes, it goes to GameCompleteState,
 * GameOverState or GameLevelBeginState.
 */
using UnityEngine;

public class GameLevelUpState : GameBaseState {
	AnimationTimer timer;
	private bool fadeOutStarted = false;
    
    public UILabel timeUpText;
    public UILabel levelWordText;
    private int fadeLetterIndex = 0;
    private float wordLengthDelay;

    public GameLevelUpState(GameLogic pLogic) 
		: base(pLogic) {        
    }
	
	public override void Enter() 
	{
		base.Enter();
		fadeOutStarted = false;
        logic.ShowLevelUp();
        // For a 10-letter word the delay is 0.7, so the timer runs for 3.7 seconds and the hiding
        // starts after 3.2 seconds.
        wordLengthDelay = ((logic.blockActive.getLevelWord().Length) * 0.07f);
        timer = new AnimationTimer((3.0f + wordLengthDelay), 0);
    }

	public override void Update() {
		timer.Update();
        //Show vanish animation for each letter of Word

        checkForFadingLetter();
    }

	public override IState Transition() 
	{
        // This check comes before the generic end so that a completed game reaches
        // GameCompleteState rather than GameOverState.
        if (logic.CheckGameComplete() & timer.isComplete)
        {
            logic.HideHUD ();
		    logic.HideLevelUp ();	

            return new GameCompleteState(logic);
        }
		
		if ( timer.time > (2.5f + wordLengthDelay) & !fadeOutStarted ) {
			// The flag makes the hide calls run only once.
			fadeOutStarted = true;

			logic.HideHUD ();
			logic.HideLevelUp ();			
		}

		// No next state is returned until the timer completes.
		if ( !timer.isComplete )
			return null;
        if (logic.CheckGameComplete() || logic.failedGame) {
            return new GameOverState(logic);
        } else {
            SoundEffectPlayer.Instance.PlayWithCooldown(
                0.03f, 
                PrefabAudioManager.Instance.gameSuccess, 
                SoundEffectChannels.Game,
                0.2f
            );

            return new GameLevelBeginState(logic);
        }
    }

    public void checkForFadingLetter()
    {
        if ( levelWordText == null)
        {
            //Only for debug mode, normally the levelword is set before this state is reached.
            levelWordText = Camera.main.transform.Find("LEVELUP").Find("txt levelword").GetComponent<UILabel>();
        }

        int levelwordIndex = levelWordText.GetComponent<TypewriterEffect>().fadingLetterIndex;


        //Vanish & Parameters
        float levelwordWidth = levelWordText.width;
        // The label width is split into word length plus one slots, and the vanish point moves one
        // slot per faded letter from -width/2. For example, width 400 and a 7-letter word give 50
        // per slot, so letter index 2 sits at -200 + 100 = -100.
        float alphabetWidthEstimation = levelwordWidth / (logic.blockActive.getLevelWord().Length + 1);
        float vanishXPosition = -(levelwordWidth / 2.0f) + (levelwordIndex * alphabetWidthEstimation);
        // This fires only when the typewriter index has advanced, so a per-frame call does not
        // repeat explosions, and a jump of several letters gives one explosion.
        if (fadeLetterIndex < levelwordIndex)
        {
            fadeLetterIndex = levelwordIndex;

            Debug.Log("new fade letter: " + fadeLetterIndex);
            Debug.Log (vanishXPosition);
            Vector3 levelwordVanishPos = new Vector3(vanishXPosition, 323, 0);

            GameObject newExplosion = ResourcePool.Fetch("Cluster Explosion WordReveal", levelWordText.transform.position, Quaternion.identity);
            // Parenting first makes the localPosition below relative to the label's parent.
            newExplosion.transform.parent = levelWordText.transform.parent;
            newExplosion.transform.localPosition = levelwordVanishPos;
            newExplosion.GetComponent<ClusterExplosion>().Run (0);
            SoundEffectPlayer.Instance.PlayWithCooldown(
                0.03f, 
                PrefabAudioManager.Instance.rocket, 
                SoundEffectChannels.Game,
                0.2f
            );

        }

        
    }
}
