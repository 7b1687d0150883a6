/*
 * Checks the game's rules one part at a time. The glyph, timer, level-block and master-index
 * checks work on bare objects. Level choice, target placement, the clock, the ad counter, score
 * saving, the pool and the terms are tested through a running Scene. The helpers Clock, FailLevel,
 * NewBestShown, FeedbackLines and Copies read state from that live scene. Most tests end by
 * requiring that EngineLoop caught no exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, one group a part: glyph kerning and trimming, animation timing,
/// the level words a block spells, level choice, target placement, the clock, the ad cadence,
/// score saving, the master index, the pool and the term table.
/// </summary>
public class RuleTests
{
	[Fact]
	public void GlyphKerningKeepsPairsAndTrimClipsAgainstTheOriginalEdges ()
	{
		var glyph = new BMGlyph { x = 2, y = 0, width = 10, height = 8 };
		// A character with no kerning entry gives 0.
		Assert.Equal (0, glyph.GetKerning ('A'));
		glyph.SetKerning ('A', -2);
		glyph.SetKerning ('V', 3);
		glyph.SetKerning ('A', -4);
		// Kerning is stored as flat character-and-amount pairs. Setting 'A' a second time replaces
		// its amount in place and keeps its position in the list.
		Assert.Equal (new List<int> { 'A', -4, 'V', 3 }, glyph.kerning);
		Assert.Equal (3, glyph.GetKerning ('V'));
		Assert.Equal (0, glyph.GetKerning (0));

		// Trim(5, 2, 9, 6) against a glyph at (2, 0) of size 10×8 moves x to 5 and y to 2 and cuts
		// the size to 9−5=4 by 6−2=4. The offsets grow by the amount cut from the left and top:
		// 5−2=3 and 2−0=2.
		glyph.Trim (5, 2, 9, 6);
		Assert.Equal (new[] { 5, 4, 3 }, new[] { glyph.x, glyph.width, glyph.offsetX });
		Assert.Equal (new[] { 2, 4, 2 }, new[] { glyph.y, glyph.height, glyph.offsetY });
	}

	[Fact]
	public void AnimationTimerCountsTheDelayAndStopCompletesOnTheNextUpdate ()
	{
		var timer = new AnimationTimer (0.8f, 0.2f);
		Assert.False (timer.isStarted);
		// Not complete after 0.9 s, yet time already reads 0.8.
		for (int i = 0; i < 54; i++) timer.Update ();   // 0.9 s of 1/60 s frames
		Assert.False (timer.isComplete);
		Assert.Equal (0.8f, timer.time);
		// Seven more frames bring the total to about 1.02 s and complete the timer. So it
		// completes between 0.9 s and 1.02 s, a window that holds the 1.0 s sum of the two
		// constructor arguments.
		for (int i = 0; i < 7; i++) timer.Update ();
		Assert.True (timer.isComplete);

		var stopped = new AnimationTimer (5f);
		// Stop does not complete the timer at once; the next Update does, and Reset clears that
		// again.
		stopped.Stop ();
		Assert.False (stopped.isComplete);
		stopped.Update ();
		Assert.True (stopped.isComplete);
		stopped.Reset ();
		stopped.Update ();
		Assert.False (stopped.isComplete);
	}

	[Fact]
	public void LevelBlockSpellsItsWordFromTheClusterTexts ()
	{
		var go = new GameObject ("Level 12");
		// The object is made inactive before the component is added, so Unity does not run the
		// component's Awake.
		go.SetActive (false);
		var block = go.AddComponent<LevelBlock> ();
		// The number is parsed from the object's name, "Level 12".
		Assert.Equal (12, block.nameNumber ());
		Assert.Equal ("NO WORD", block.getLevelWord ());
		block.cluster0Text = "RO";
		block.cluster1Text = "CKE";
		block.cluster6Text = "T";
		// The word joins the cluster texts in order and skips the empty clusters 2 to 5.
		Assert.Equal ("ROCKET", block.getLevelWord ());
		// The letter at index 1 of "CKE".
		Assert.Equal ("K", block.getClusterLetter (1, 1));
		Assert.Equal ("T", block.getClusterLetter (6, 0));
		// Cluster 7 has no text field and gives this fallback.
		Assert.Equal ("HUH?", block.getClusterText (7));
	}

	// ---------------------------------------------------------------- level choice

	[Fact]
	public void LevelChoiceTakesTheBlockAtTheLevelsPositionAndReusesTheActiveOne ()
	{
		Scene.Start ("CAT", "DOGS", "OWL");
		GameLogic logic = Scene.Logic;
		var begin = new GameLevelBeginState (logic);
		logic.currentLevel = 2;
		// currentLevel counts from zero, so 2 picks the third block by position.
		Assert.Equal ("Level 3", begin.SelectLevelBlock ().name);
		Assert.False (logic.CheckGameComplete ());

		// Debug mode matches the block's name number, not its position.
		GameSettings.Instance.IsDebugMode = true;
		logic.rocketDebugLevel = 2;
		// rocketDebugLevel 2 finds "Level 2" by its name number.
		Assert.Equal ("Level 2", begin.SelectLevelBlock ().name);
		GameSettings.Instance.IsDebugMode = false;

		// The only candidate is the block in play: after three picks it is taken again.
		logic.blockActive = logic.blockList[2];
		Assert.Same (logic.blockList[2], begin.SelectLevelBlock ());

		logic.currentLevel = 3;
		// With three blocks, a currentLevel of 3 means the game is complete.
		Assert.True (logic.CheckGameComplete ());
		Assert.Empty (EngineLoop.exceptions);
	}

	// ---------------------------------------------------------------- target placement

	[Fact]
	public void EachSpawnPointPutsItsLettersAtItsPlaceOnThePath ()
	{
		// Level 1's three-letter target leaves its pooled copy to level 2's two-letter target.
		Scene.Start ("[XYZ]", "A(BC)[DE](FGH)");
		Scene.Play ();
		GameObject tripleCopy = Scene.Logic.clusterList[0].gameObject;
		Scene.ClearLevel ();
		// Waits until the second level, index 1, is actually in play.
		Assert.True (Scene.Until (() => Scene.State == "GamePlayState" && Scene.Logic.currentLevel == 1, 20f));
		GameLogic logic = Scene.Logic;

		var texts = logic.clusterList.Select (c => string.Join ("|", c.GetComponentsInChildren<UILabel> ().Select (l => l.text))).ToArray ();
		// The pair target DE has an empty third label because it reuses the three-label copy.
		Assert.Equal (new[] { "A", "B", "C", "D|E|", "F", "G", "H" }, texts);
		Assert.Equal (9, logic.rocketList.Count);                 // 1, 2 parts + pair, 1, 3 parts + trio
		Assert.Equal (2, logic.rocketList.Count (r => r is RocketMultiple));

		// Target i belongs to spawn point point[i] and stands at at[i]: A; B, C of the pair; DE; F, G, H of the trio.
		var p = logic.blockActive.GetComponentsInChildren<ClusterSpawnPoint> ();
		Assert.Equal (4, p.Length);
		int[] point = { 0, 1, 1, 2, 3, 3, 3 };
		Vector3[] at = { p[0].truePosition, p[1].truePosition, p[1].truePosition1, p[2].truePosition,
			p[3].truePosition, p[3].truePosition1, p[3].truePosition2 };
		Cluster[] c = logic.clusterList.ToArray ();
		for (int i = 0; i < c.Length; i++) {
			// Each target stands within 0.003 of its spawn point's position and 0.19 to 0.25 from
			// the path point at that spawn's progressFrom.
			Assert.True (Vector3.Distance (c[i].transform.position, at[i]) < 0.003f, "target " + i);
			Vector3 onPath = iTween.PointOnPath (logic.blockActive.path, p[point[i]].progressFrom);
			Assert.InRange (Vector3.Distance (at[i], onPath), 0.19f, 0.25f);
		}
		// The pooled three-letter copy from level 1 has been reused for DE.
		Assert.Same (tripleCopy, c[3].gameObject);
		var letters = c[3].GetComponentsInChildren<UILabel> ();
		// The labels sit at x −30, 30 and 0, and the unused third label is the one at 0.
		Assert.Equal (new[] { -30f, 30f, 0f }, letters.Select (l => Mathf.Round (l.transform.localPosition.x)).ToArray ());
		Assert.Empty (EngineLoop.exceptions);
	}

	// ---------------------------------------------------------------- clock

	static float Clock { get { return Scene.Logic.screenHUD.clock.fillAmount; } }

	[Fact]
	public void TheClockRunsDownFromTheTimeLimitAndFailsAtZero ()
	{
		Scene.Start ("CAT");
		// With a 4 s limit, one second in leaves about three quarters of the clock, 0.73 to 0.77.
		Scene.Logic.blockList[0].timeLimit = 4f;
		Scene.Play ();
		EngineLoop.Run (1f);
		Assert.InRange (Clock, 0.73f, 0.77f);
		// When the clock reaches zero the level fails and moves to the end state.
		Assert.True (Scene.Until (() => Scene.State != "GamePlayState", 5f));
		Assert.Equal (0f, Clock);
		Assert.True (Scene.Logic.failedGame);
		Assert.Equal ("GameLevelEndState", Scene.State);
		Assert.Empty (EngineLoop.exceptions);
	}

	[Fact]
	public void TheClockStopsWhenTheLevelIsCleared ()
	{
		Scene.Start ("A", "B");
		Scene.Play ();
		Scene.ClearLevel ();
		// Clearing the level freezes the countdown at whatever time was left.
		float left = Scene.Logic.blockList[0].currentLeveltimerCountDown;
		EngineLoop.Run (1f);
		Assert.Equal (left, Scene.Logic.blockList[0].currentLeveltimerCountDown);
		Assert.InRange (left, 1f, 59f);
		Assert.False (Scene.Logic.failedGame);
	}

	// ---------------------------------------------------------------- ad cadence

	/// <summary>Lets the level's (shortened) clock run out and waits for the score screen.</summary>
	static void FailLevel ()
	{
		// Shortens every block's limit, so whichever level starts next fails after about one
		// second.
		foreach (LevelBlock block in Scene.Logic.blockList)
			block.timeLimit = 1f;
		Assert.True (Scene.Until (() => Scene.State == "GamePlayState", 15f));
		// Waits until the score screen has finished its transition, so the buttons can be clicked.
		Assert.True (Scene.Until (() => Scene.State == "GameOverState" && !Scene.Logic.screenScore.InTransition (), 15f));
		Scene.Do ("wait 1");
	}

	[Fact]
	public void WithAdsRemovedTheFifthFailureIsCountedButSkipsTheAd ()
	{
		Scene.Start ("CAT", "DOGS");
		PlayerPrefs.SetInt ("RemoveAds", 1);
		// One failure short of 5.
		Scene.Logic.rocketAdLevel = 4;
		Scene.Do ("click btnGDPRPlay", "click btnStart");
		FailLevel ();
		Assert.Equal (5, Scene.Logic.rocketAdLevel);
		Scene.Do ("click btnRestart");
		// With RemoveAds set, the failure that brings the counter to 5 still restarts directly and
		// skips GameAd.
		Assert.True (Scene.Until (() => Scene.State == "GameRestartState" || Scene.State == "GameAd", 5f));
		Assert.Equal ("GameRestartState", Scene.State);
		Assert.Empty (EngineLoop.exceptions);
	}

	[Fact]
	public void ARestartFromPauseCountsTowardTheSameCadence ()
	{
		Scene.Start ("CAT");
		// Each restart from pause adds one. Here 4 goes back to the level and reaching 5 goes to
		// GameAd.
		Scene.Logic.rocketAdLevel = 3;
		Scene.Play ();
		foreach (string expected in new[] { "GameLevelBeginState", "GameAd" }) {
			Assert.True (Scene.Until (() => Scene.State == "GamePlayState", 15f));
			Scene.Do ("wait 1.5", "click btnPause", "wait 1", "click btnRestartLevel");
			Assert.True (Scene.Until (() => Scene.State == "GameLevelBeginState" || Scene.State == "GameAd", 5f));
			Assert.Equal (expected, Scene.State);
		}
		Assert.Equal (5, Scene.Logic.rocketAdLevel);
		Assert.Empty (EngineLoop.exceptions);
	}

	// ---------------------------------------------------------------- score saving

	static bool NewBestShown { get { return Scene.Label ("txtInfoNewBest").alpha > 0.5f; } }

	[Fact]
	public void TheScoreScreenSavesOneBelowTheLevelReachedAndOnlyABeatenBestIsNew ()
	{
		Scene.Start ("A", "B", "C", "D", "E");
		// The level index 3 is shown as "Level 4".
		Scene.Logic.currentLevel = 3;
		Scene.Do ("click btnGDPRPlay", "click btnStart");
		FailLevel ();
		Assert.Equal ("Level 4", Scene.Label ("txtScore").text);
		Assert.True (NewBestShown);
		// The saved value is one below the index that was reached.
		Assert.Equal (2, PlayerPrefs.GetInt ("LEVEL_CURRENT"));

		Scene.Do ("click btnRestart");                      // play goes on from the saved level
		Assert.True (Scene.Until (() => Scene.State == "GamePlayState", 15f));
		Assert.Equal ("Level 3", Scene.Logic.blockActive.name);
		FailLevel ();
		// Failing at the saved level repeats the shown best, so the new-best label stays hidden
		// and the saved value is unchanged.
		Assert.Equal ("Level 3", Scene.Label ("txtScore").text);
		Assert.False (NewBestShown);
		Assert.Equal (2, PlayerPrefs.GetInt ("LEVEL_CURRENT"));
		Assert.Empty (EngineLoop.exceptions);
	}

	/// <summary>The feedback lines the score screen picks on ten language changes.</summary>
	static HashSet<string> FeedbackLines ()
	{
		var seen = new HashSet<string> ();
		for (int i = 0; i < 10; i++) {
			// Setting the language again makes the score screen pick a feedback line again. Ten
			// picks collect the lines it offers.
			ChangeLanguage.setLangauge ("English");
			seen.Add (Scene.Label ("txtInfo").text);
		}
		return seen;
	}

	[Fact]
	public void AContinueSavesTheLevelAndOffersTheSaveHintOnlyOutsideMasterMode ()
	{
		string hint = I2.Loc.LocalizationManager.GetTermTranslation ("score_feedback_save");
		foreach (int master in new[] { 0, 1 }) {
			Scene.Start ("A", "B", "C", "D", "E");
			PlayerPrefs.SetInt ("MASTERMODE", master);
			Scene.Logic.currentLevel = 3;
			Scene.Do ("click btnGDPRPlay", "click btnStart");
			FailLevel ();
			// The save hint is offered only outside master mode.
			Assert.Equal (master == 0, FeedbackLines ().Contains (hint));

			Scene.Do ("click btnContinue");                 // the rewarded video, then the ad screens
			Assert.True (Scene.Until (() => Scene.State == "GameAdEndState", 10f));
			// A continue saves the level index 3 outside master mode; in master mode the saved
			// value stays at 2.
			Assert.Equal (master == 0 ? 3 : 2, PlayerPrefs.GetInt ("LEVEL_CURRENT"));
			Assert.Empty (EngineLoop.exceptions);
		}
	}

	// ---------------------------------------------------------------- master index

	[Fact]
	public void MasterIndexCountsSectionsOfTwentyHitsAndSetsTheSpeedOnlyInMasterMode ()
	{
		// Clears the prefs so that the index starts unset.
		EngineLoop.Reset ();
		int[] hits = { -5, 0, 19, 20, 39, 40, 99, 100, 1000 };
		// The index is hits / 20 kept within 0 to 5: −5 gives 0, 19 gives 0, 20 gives 1, 99 gives
		// 4, 100 and 1000 give 5.
		Assert.Equal (new[] { 0, 0, 0, 1, 1, 2, 4, 5, 5 }, hits.Select (MasterIndexUtil.GetIndex).ToArray ());

		// With no arguments it reads the saved index, which is 0 while unset.
		Assert.Equal (0, MasterIndexUtil.GetIndex ());
		// 45 hits are saved as index 2.
		MasterIndexUtil.SetIndex (45);
		Assert.Equal (2, PlayerPrefs.GetInt ("MASTER_INDEX"));
		// The speed stays 1 unless MASTERMODE is 1; in master mode index 2 gives 0.75.
		Assert.Equal (1f, MasterIndexUtil.GameSpeed ());
		PlayerPrefs.SetInt ("MASTERMODE", 1);
		Assert.Equal (0.75f, MasterIndexUtil.GameSpeed (), 4);
		PlayerPrefs.SetInt ("MASTER_INDEX", 9);
		// A stored 9 is read back as 5, which gives a speed of 0.6.
		Assert.Equal (5, MasterIndexUtil.GetIndex ());
		Assert.Equal (0.6f, MasterIndexUtil.GameSpeed (), 4);
	}

	// ---------------------------------------------------------------- pool

	static GameObject[] Copies (string name)
	{
		// FindObjectsOfTypeAll also returns inactive objects, so idle pooled copies are counted;
		// copies are matched by their "(Clone)" name.
		return Resources.FindObjectsOfTypeAll (typeof (ClusterExplosion)).Select (e => ((Component)e).gameObject).Where (g => g.name == name + "(Clone)").ToArray ();
	}

	[Fact]
	public void ThePoolReusesInactiveCopiesAndReturnsOnlyItsOwn ()
	{
		Scene.Start ("CAT");
		const string name = "Cluster Explosion WordReveal";
		Assert.Equal (20, Copies (name).Length);             // warmed 15 from index 5
		// With 0 as the third argument, the five copies asked for already exist, so none are
		// added. With 20, five more are made after the existing twenty.
		ResourcePool.Warmup (name, 5, 0);
		Assert.Equal (20, Copies (name).Length);
		ResourcePool.Warmup (name, 5, 20);
		Assert.Equal (25, Copies (name).Length);

		Transform parent = Scene.Logic.transform;
		var at = new Vector3 (0.1f, 0.2f, 0f);
		// The fetched copy is active and is placed under the given parent at the given position.
		GameObject first = ResourcePool.Fetch (name, at, Quaternion.identity, parent);
		Assert.Contains (first, Copies (name));
		Assert.True (first.activeSelf);
		Assert.Same (parent, first.transform.parent);
		Assert.True (Vector3.Distance (at, first.transform.position) < 1e-4f);
		GameObject second = ResourcePool.Fetch (name, at, Quaternion.identity);
		Assert.NotSame (first, second);
		Assert.Null (second.transform.parent);
		// Both fetches reuse idle copies, so the total stays at 25.
		Assert.Equal (25, Copies (name).Length);

		ResourcePool.ReturnManually (first);
		Assert.False (first.activeSelf);
		// A returned copy is made inactive and handed out again on the next fetch.
		Assert.Same (first, ResourcePool.Fetch (name, at, Quaternion.identity));
		GameObject sceneExplosion = GameObject.Find ("explosion 0");
		ResourcePool.ReturnManually (sceneExplosion);
		// The explosion that belongs to the scene is not from the pool, so returning it leaves it
		// active.
		Assert.True (sceneExplosion.activeSelf);

		ResourcePool.Destroy ();
		// Unity destroys objects only at the end of the frame, so one step is needed before the
		// copies are gone.
		EngineLoop.Step ();
		Assert.Empty (Copies (name));
		Assert.True (sceneExplosion);
		// After Destroy, a fetch makes a single new copy and the scene's own explosion is still
		// there.
		Assert.NotNull (ResourcePool.Fetch (name, at, Quaternion.identity));
		Assert.Single (Copies (name));
	}

	// ---------------------------------------------------------------- terms

	[Fact]
	public void EveryTermTheGameAsksForIsInBothLanguages ()
	{
		var terms = new List<string> { "score_feedback_ads", "score_feedback_save", "midavik_link", "reset_title", "reset_body",
			"reset_btn_ok", "reset_btn_cancel", "email_complete_to", "email_complete_subject", "email_complete_message" };
		var feedback = new List<string> ();
		// Hit counts 0 to 199 give the distinct indexes 0 to 5. Five phrases for each of the six
		// indexes make 30 keys.
		foreach (int index in Enumerable.Range (0, 200).Select (MasterIndexUtil.GetIndex).Distinct ())
			for (int phrase = 0; phrase < 5; phrase++)
				feedback.Add ("score_feedback_" + index + "_" + phrase);
		Assert.Equal (30, feedback.Count);
		try {
			var english = new Dictionary<string, string> ();
			foreach (string language in new[] { "English", "Swedish" }) {
				I2.Loc.LocalizationManager.CurrentLanguage = language;
				foreach (string term in terms.Concat (feedback)) {
					string text = I2.Loc.LocalizationManager.GetTermTranslation (term);
					// Every term must be non-blank in both languages, and each feedback line must
					// differ from its English text.
					Assert.False (string.IsNullOrWhiteSpace (text), language + " " + term);
					if (language == "English")
						english[term] = text;
					else if (term.StartsWith ("score_feedback"))
						Assert.NotEqual (english[term], text);
				}
			}
		} finally {
			// English is restored so that later tests see the default language.
			I2.Loc.LocalizationManager.CurrentLanguage = "English";
		}
	}
}
