using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test a job of the play loop on the start's scene, played through its
/// buttons and commands, and one for the rocket rules that firing rests on.
/// </summary>
public class PlayTests
{
	// a later launch shows the saved top score and skin, and plays from the saved level.
	[Fact]
	public void LaunchShowsTopScoreAndSkinAndLoadsTheSavedLevel ()
	{
		Scene.Start (() => {
			PlayerPrefs.SetInt ("SCORE_TOP", 7);
			PlayerPrefs.SetInt ("rocketSprite", 3);
			PlayerPrefs.SetInt ("LEVEL_CURRENT", 1);
		}, "CAT", "DOGS");
		string show = Scene.Do ("show");
		Assert.Contains ("txtTap \"Tap to Play!\"", show);
		Assert.Contains ("txtScoreTop \"7\"", show);
		Assert.Contains ("arrow=g_home-arrow-3", show);
		Assert.Equal (1, Scene.Logic.currentLevel);

		Scene.Play ();
		Assert.Equal ("02", Scene.Label ("txtScore").text);
		Assert.True (Letters ("DOGS"));
		Assert.Empty (EngineLoop.exceptions);
	}

	// letters on the path, rockets circling it, "01" and a running clock.
	[Fact]
	public void TapToPlaySetsLettersAroundThePathAndRocketsCircleIt ()
	{
		Scene.Start ("CAT", "DOGS");
		Scene.Play ();
		GameLogic logic = Scene.Logic;
		Vector3[] path = logic.blockActive.path;
		Assert.Equal ("01", Scene.Label ("txtScore").text);
		Assert.True (Letters ("CAT"));
		Assert.All (logic.clusterList, c => Assert.True (FromPath (path, c.transform.position) < 0.1f));

		var rocket = (Rocket)logic.activeRocket;
		Vector3 before = rocket.transform.position;
		float clock = logic.screenHUD.clock.fillAmount;
		EngineLoop.Run (0.5f);
		Assert.True (FromPath (path, before) < 0.05f && FromPath (path, rocket.transform.position) < 0.05f);
		Assert.True (Vector3.Distance (before, rocket.transform.position) > 0.1f);
		Assert.True (logic.screenHUD.clock.fillAmount < clock);
		Assert.Empty (EngineLoop.exceptions);

		// On the screen that takes the placement fix, a plain double target's second part takes it too.
		Scene.Start (() => { Screen.width = 1125; Screen.height = 2436; }, "CA");
		var point = Scene.Logic.blockList[0].GetComponentsInChildren<ClusterSpawnPoint> (true)[0];
		point.type = ClusterSpawnPoint.ClusterType.DoubleNormal;
		Scene.Play ();
		Vector3 second = Object.FindObjectOfType<BlocksCreator> ().iPhoneXPlacementFix (point.clusterPosition1);
		Assert.True (Vector3.Distance (Scene.Logic.clusterList[1].transform.position, second) < 0.003f);
		Assert.Empty (EngineLoop.exceptions);
	}

	// a hit takes the letter and explodes it; a miss flies off; either way the next rocket comes.
	[Fact]
	public void FiringHitsAnAimedLetterAndAMissLeavesTheView ()
	{
		Scene.Start ("CAT", "DOGS");
		Scene.Play ();
		GameLogic logic = Scene.Logic;
		Assert.True (Letters ("CAT"));

		var hit = logic.activeRocket;
		Assert.True (Scene.FireAimed ());
		EngineLoop.Run (0.3f);
		Assert.Equal (2, LettersLeft ().Length);
		Assert.Contains (Object.FindObjectsOfType<ClusterExplosion> (), e => e.particle.isPlaying);
		Assert.True (Scene.Until (() => logic.activeRocket != hit && logic.activeRocket.isInteractionEnabled, 2f));

		Assert.True (Scene.Until (Unaimed, 20f));
		var miss = (Rocket)logic.activeRocket;
		Scene.Do ("click btnFire");
		Assert.True (Scene.Until (() => miss.isFinished, 3f));
		Assert.False (miss.GetComponent<Renderer> ().isVisible);
		Assert.Equal (2, LettersLeft ().Length);
		Assert.True (Scene.Until (() => (object)logic.activeRocket != miss && logic.activeRocket.isInteractionEnabled, 2f));
		Assert.Empty (EngineLoop.exceptions);
	}

	// rules: a double rocket fans its two parts out back to back from where it fired, and once
	// every rocket has flown they all come back to the path.
	[Fact]
	public void DoubleRocketFansOutAndFlownRocketsComeBack ()
	{
		Scene.Start ("(CK)");
		Scene.Play ();
		GameLogic logic = Scene.Logic;
		Assert.True (Scene.Until (() => logic.activeRocket is RocketMultiple && logic.activeRocket.isInteractionEnabled
			&& logic.activeRocket.gameObject1.GetComponent<Renderer> ().isVisible, 10f));
		var multiple = (Rocket)logic.activeRocket;
		Vector3 from = multiple.transform.position;
		Scene.Do ("click btnFire");
		Rocket[] parts = logic.rocketList.Cast<Rocket> ().Where (r => r.isChild).ToArray ();
		Assert.Equal (2, parts.Length);
		Assert.All (parts, p => Assert.True (p.isReleased && Vector3.Distance (p.transform.position, from) < 0.05f));
		Assert.True ((parts[0].transform.right + parts[1].transform.right).magnitude < 0.14f);   // opposite ways

		Assert.True (Scene.Until (() => logic.rocketList.All (r => r.isFinished), 3f));
		Assert.True (Scene.Until (() => logic.rocketList.All (r => !r.isFinished && !r.isReleased), 2f));
		Assert.True (Scene.Until (() => (object)logic.activeRocket == multiple && multiple.isInteractionEnabled
			&& multiple.GetComponent<Renderer> ().isVisible, 10f));
		Assert.Empty (EngineLoop.exceptions);
	}

	// the word shows on the level-up screen, vanishes letter by letter, then the next word plays.
	[Fact]
	public void ClearingALevelShowsTheWordAndBeginsTheNext ()
	{
		Scene.Start ("CAT", "DOGS");
		Scene.Play ();
		Scene.ClearLevel ();
		var word = ((ScreenLevelUp)Scene.Logic.screenLevelUp).levelWordText;
		var seen = new List<string> ();
		Scene.Until (() => {
			if (word.gameObject.activeInHierarchy && (seen.Count == 0 || seen[seen.Count - 1] != word.text))
				seen.Add (word.text);
			return Scene.State == "GamePlayState";
		}, 15f);
		int shown = seen.IndexOf ("CAT");
		Assert.True (shown >= 0);
		Assert.Equal (new[] { "CAT", "AT", "T", "" }, seen.Skip (shown).Take (4));

		Assert.Equal ("02", Scene.Label ("txtScore").text);
		Assert.True (Letters ("DOGS"));
		Assert.False (Object.FindObjectOfType<BackgroundManagerScript> ().fadeColor);   // the colour fade has ended
		Assert.Empty (EngineLoop.exceptions);
	}

	// "time up", then "Level N" with a feedback line; a level past the best shows "New best!".
	[Fact]
	public void RunningOutOfTimeShowsTheScoreScreen ()
	{
		Scene.Start ("CAT", "DOGS");
		Scene.Play ();
		var timeUp = ((ScreenLevelUp)Scene.Logic.screenLevelUp).timeUpText;
		Assert.True (Scene.Until (() => timeUp.gameObject.activeInHierarchy && timeUp.text == "time up", 65f));
		string show = ScoreScreen ();
		Assert.Contains ("txtScore \"Level 1\"", show);
		string feedback = Regex.Match (show, "txtInfo \"([^\"]*)\"").Groups[1].Value;
		Assert.Contains (feedback, FeedbackTerms ());
		Assert.DoesNotContain ("New best!", show);

		Scene.Do ("click btnRestart");
		Scene.Until (() => Scene.State == "GamePlayState", 10f);
		Assert.True (Letters ("CAT"));
		Scene.ClearLevel ();
		show = ScoreScreen ();
		Assert.Contains ("txtScore \"Level 2\"", show);
		Assert.Contains ("txtInfoNewBest \"New best!\"", show);

		Scene.Do ("click btnRestart");                      // back to level 1, then level 2 once more
		Scene.Until (() => Scene.State == "GamePlayState", 10f);
		Scene.ClearLevel ();
		show = ScoreScreen ();
		Assert.Contains ("txtScore \"Level 2\"", show);
		Assert.DoesNotContain ("New best!", show);
		Assert.Empty (EngineLoop.exceptions);
	}

	// restart plays the level again; the levelBetweenAd-th (5th) failure shows the ads first.
	[Fact]
	public void RestartPlaysTheLevelAgainWithAnAdEveryFifthFailure ()
	{
		Scene.Start ("CAT", "DOGS");
		Scene.Play ();
		Assert.Equal (5, Scene.Logic.levelBetweenAd);
		for (int failure = 1; failure <= 5; failure++) {
			ScoreScreen ();
			Scene.Do ("click btnRestart");
			var states = new HashSet<string> ();
			Assert.True (Scene.Until (() => { states.Add (Scene.State); return Scene.State == "GamePlayState"; }, 15f));
			Assert.Equal (failure == 5, states.Contains ("GameAd") && states.Contains ("GameAdEndState"));
			Assert.Equal ("01", Scene.Label ("txtScore").text);
			Assert.True (Letters ("CAT"));
		}
		Assert.Empty (EngineLoop.exceptions);
	}

	// with a video loaded, Continue shows; watching it begins the same level again.
	[Fact]
	public void ContinueWithARewardedVideoBeginsTheSameLevel ()
	{
		Scene.Start ("CAT", "DOGS");
		Scene.Play ();
		Assert.True (Scene.FireAimed ());
		Assert.True (AdsController.instance.IsLoaded ());
		Assert.Contains ("btnContinue", ScoreScreen ());

		Scene.Do ("click btnContinue");
		Assert.True (Scene.Until (() => Scene.State == "GamePlayState", 15f));
		Assert.Equal ("Level 1", Scene.Logic.blockActive.name);
		Assert.Equal ("01", Scene.Label ("txtScore").text);
		Assert.True (Letters ("CAT"));
		Assert.Empty (EngineLoop.exceptions);
	}

	// pause holds the clock and rockets (button or losing focus), resume runs them, restart replays.
	[Fact]
	public void PauseHoldsPlayResumeRunsItAndRestartReplaysTheLevel ()
	{
		Scene.Start ("CAT", "DOGS");
		Scene.Play ();
		GameLogic logic = Scene.Logic;
		Func<string> play = () => logic.screenHUD.clock.fillAmount + " " + ((Rocket)logic.activeRocket).transform.position;

		foreach (string pause in new[] { "click btnPause", "pause" }) {
			EngineLoop.Run (1f);
			Scene.Do (pause);
			EngineLoop.Run (0.6f);
			string held = play ();
			Assert.Contains ("txtInfo \"Paused\"", Scene.Do ("show"));
			Scene.Do ("resume", "wait 1");
			Assert.Equal (held, play ());
			Scene.Do ("click btnResume", "wait 1");
			Assert.NotEqual (held, play ());
		}

		Assert.True (Scene.FireAimed ());
		Scene.Do ("wait 1", "click btnPause", "wait 0.6", "click btnRestartLevel");
		Assert.True (Scene.Until (() => Scene.State == "GamePlayState", 10f));
		Assert.Equal ("01", Scene.Label ("txtScore").text);
		Assert.True (Letters ("CAT"));
		Assert.True (logic.screenHUD.clock.fillAmount > 0.97f);
		Assert.Empty (EngineLoop.exceptions);
	}

	// ---------------------------------------------------------------- helpers

	/// <summary>The letters still standing, as the start's show prints them.</summary>
	static string LettersLeft ()
	{
		return Regex.Match (Scene.Do ("show"), @"letters left: (\w+)").Groups[1].Value;
	}

	/// <summary>Waits up to 3 s (letters grow in one after another) for these letters to stand.</summary>
	static bool Letters (string word)
	{
		return Scene.Until (() => LettersLeft () == word, 3f);
	}

	/// <summary>Waits out the level's clock to the settled score screen and returns what it shows.</summary>
	static string ScoreScreen ()
	{
		Assert.True (Scene.Until (() => Scene.State == "GameOverState" && !Scene.Logic.screenScore.InTransition (), 80f));
		EngineLoop.Run (0.5f);
		return Scene.Do ("show");
	}

	static IEnumerable<string> FeedbackTerms ()
	{
		var keys = new List<string> { "ads", "save" };
		for (int bucket = 0; bucket <= MasterIndexUtil.lastIndex; bucket++)
			for (int phrase = 0; phrase < 5; phrase++)
				keys.Add (bucket + "_" + phrase);
		return keys.Select (k => I2.Loc.LocalizationManager.GetTermTranslation ("score_feedback_" + k));
	}

	static float FromPath (Vector3[] path, Vector3 point)
	{
		return path.Min (p => Vector3.Distance (p, point));
	}

	/// <summary>The active rocket can fire and points clear of every letter still standing.</summary>
	static bool Unaimed ()
	{
		var rocket = Scene.Logic.activeRocket as Rocket;
		if (rocket == null || rocket.isReleased || !rocket.isInteractionEnabled || rocket.transform.localScale.x < 0.5f
			|| !rocket.GetComponent<Renderer> ().isVisible)
			return false;
		Vector3 from = rocket.transform.position, direction = -rocket.transform.right;
		foreach (Cluster cluster in Scene.Logic.clusterList) {
			if (cluster.isHit)
				continue;
			Vector3 to = cluster.transform.position - from;
			float along = to.x * direction.x + to.y * direction.y;
			if (to.magnitude < 0.2f || along > 0 && Math.Abs (to.x * direction.y - to.y * direction.x) < 0.2f)
				return false;
		}
		return true;
	}
}
