using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs the player reaches by keys and by the game's outside callers: back key, TV remote,
/// debug shortcuts, sound, push messages, and the small parts that stand alone.
/// </summary>
public class InputTests
{
	/// <summary>
	/// Returns false both when no object has the name and when the object exists but is inactive in
	/// its hierarchy, so a hidden menu counts as not shown.
	/// </summary>
	static bool Shown (string name)
	{
		GameObject go = GameObject.Find (name);
		return go != null && go.activeInHierarchy;
	}

	/// <summary>
	/// Reads the sprite of the object named after the button plus " radio", for example "btnEffects
	/// radio"; it throws if that object or its UISprite is missing.
	/// </summary>
	static string Radio (string button)
	{
		return GameObject.Find (button + " radio").GetComponent<UISprite> ().spriteName;
	}

	[Fact]
	public void BackKeyClosesTheMenuQuitsPausesResumesAndGoesHome ()
	{
		Scene.Start ("CAT", "DOGS");
		// While the side menu is open, the first Escape only closes it; the second, with nothing
		// open, is the one that sets quitRequested.
		Scene.Do ("click btnGDPRPlay", "click btnMenu", "wait 1", "key Escape", "wait 1");
		Assert.False (Shown ("SideMenu"));
		Assert.False (Application.quitRequested);
		Scene.Do ("key Escape");
		Assert.True (Application.quitRequested);

		Scene.Play ();
		// During play, one Escape pauses and the next resumes, which brings back the fire and
		// pause buttons.
		Scene.Do ("wait 1.5", "key Escape", "wait 1");
		Assert.Contains ("ScreenPause: txtInfo \"Paused\"", Scene.Do ("show"));
		Scene.Do ("key Escape", "wait 1");
		Assert.Contains ("buttons: btnFire btnPause", Scene.Do ("show"));

		// No shot is fired after this point, so the round must reach game over on its own within
		// 90 s.
		Assert.True (Scene.Until (() => Scene.State == "GameOverState", 90f));
		Scene.Do ("wait 2", "click btnMasterMode", "wait 1", "key Escape", "wait 1");
		Assert.False (Shown ("ScreenMaster"));
		Assert.Contains ("ScreenScore: txtScore \"Level 1\"", Scene.Do ("show"));
		Scene.Do ("key Escape", "wait 3");
		Assert.Contains ("txtTap \"Tap to Play!\"", Scene.Do ("show"));
		Assert.Empty (EngineLoop.exceptions);
	}

	[Fact]
	public void TVRemoteStartsFiresPausesOpensMenusAndMovesTheScoreSelection ()
	{
		Scene.Start ("CAT", "DOGS");
		// Menu opens the side menu and closes it again; once it is closed, Return starts the game.
		Scene.Do ("click btnGDPRPlay", "key Menu", "wait 1");
		Assert.True (Shown ("SideMenu"));
		Scene.Do ("key Menu", "wait 1", "key Return");
		Assert.False (Shown ("SideMenu"));
		Assert.True (Scene.Until (() => Scene.State == "GamePlayState", 10f));

		Scene.Do ("wait 1.5");
		// The rocket is captured before Return, so the check sees the rocket that was active when
		// the key went down.
		IRocket rocket = Scene.Logic.activeRocket;
		Scene.Do ("key Return");
		Assert.True (rocket.isReleased);
		Scene.Do ("wait 1", "key Menu", "wait 1");
		Assert.Contains ("ScreenPause: txtInfo \"Paused\"", Scene.Do ("show"));
		Scene.Do ("key Menu", "wait 1");
		Assert.Contains ("buttons: btnFire btnPause", Scene.Do ("show"));

		// Game over with a video ready: the d-pad moves from Restart to Continue.
		Assert.True (Scene.Until (() => Scene.State == "GameOverState", 90f));
		Scene.Do ("wait 2", "key Menu", "wait 1");
		Assert.True (Shown ("SideMenu"));
		Scene.Do ("key Menu", "wait 1", "key DownArrow", "key Return", "wait 1");
		Assert.Contains ("Thanks for watching!", Scene.Do ("show"));
		Assert.True (Scene.Until (() => Scene.State == "GamePlayState", 20f));

		// The next game over hides Continue: the selection is back on Restart, and no video runs.
		Assert.True (Scene.Until (() => Scene.State == "GameOverState", 90f));
		Scene.Do ("wait 2");
		Assert.DoesNotContain ("btnContinue", Scene.Do ("show"));
		Scene.Do ("key Return");
		// Return on Restart passes through GameRestartState before play, so the two states are
		// awaited in that order.
		Assert.True (Scene.Until (() => Scene.State == "GameRestartState", 5f));
		Assert.True (Scene.Until (() => Scene.State == "GamePlayState", 20f));
		Assert.Empty (EngineLoop.exceptions);
	}

	[Fact]
	public void DebugShortcutsJumpToTheBlockClearPrefsAndUnlockAdsThroughAReload ()
	{
		Scene.Start ("CAT", "DOGS");
		// The old GameLogic is kept to prove that the debug jump builds a new one.
		GameLogic before = Scene.Logic;
		Scene.Do ("click btnGDPRPlay", "click btnDebugRockets", "wait 4");
		Assert.NotSame (before, Scene.Logic);
		Assert.Equal (4, PlayerPrefs.GetInt ("SCORE_CURRENT"));   // DOGS, the second block, starts at 4 hits
		Assert.Equal (4, Scene.Logic.rocketHits);

		// Each debug click is followed by a 4 s wait before the prefs are read.
		Scene.Do ("click btnDebugUnlockAds", "wait 4");
		Assert.Equal (1, PlayerPrefs.GetInt ("RemoveAds"));
		Scene.Do ("click btnDebugClearPrefs", "wait 4");
		Assert.False (PlayerPrefs.HasKey ("RemoveAds"));
		Assert.False (PlayerPrefs.HasKey ("SCORE_CURRENT"));
		Assert.True (Shown ("GDPRPopup"));   // a first launch again
		Scene.Play ();
		Assert.Equal (0, Scene.Logic.rocketHits);
		Assert.Empty (EngineLoop.exceptions);
	}

	[Fact]
	public void EffectsKeepTheirCooldownAndStopWhenOffAndMusicFollowsItsToggle ()
	{
		Scene.Start ("CAT", "DOGS");
		AudioSource music = GameObject.Find ("MusicBackgroundSwap").GetComponent<AudioSource> ();
		Assert.True (music.isPlaying && !music.mute);

		Scene.Do ("click btnGDPRPlay", "click btnMenu", "wait 1", "click btnGetInTouch", "click btnGetInTouch");
		AudioSource effects = GameObject.Find ("Game 0").GetComponent<AudioSource> ();
		Assert.Equal (1, effects.playCount);   // the second click came within the 0.03 s cooldown
		Assert.Equal ("click", effects.lastClip.name);
		// 0.1 s is past the 0.03 s cooldown, so this click plays again and the count goes from 1
		// to 2.
		Scene.Do ("wait 0.1", "click btnGetInTouch");
		Assert.Equal (2, effects.playCount);

		// With effects off the click plays nothing, so the count stays at 2 and the source is
		// muted.
		Scene.Do ("click btnEffects", "wait 1", "click btnGetInTouch");
		Assert.Equal ("g_home-radio-off", Radio ("btnEffects"));
		Assert.Equal (2, effects.playCount);
		Assert.True (effects.mute);

		Scene.Do ("click btnMusic", "wait 1");
		Assert.Equal ("g_home-radio-off", Radio ("btnMusic"));
		Assert.True (music.mute);
		Scene.Do ("click btnMusic", "wait 1");
		Assert.True (music.isPlaying && !music.mute);
		Assert.Equal (0, PlayerPrefs.GetInt ("MUSIC_SOUND"));
		Assert.Equal (1, PlayerPrefs.GetInt ("MUSIC_EFFECTS"));
		Assert.Empty (EngineLoop.exceptions);
	}

	[Fact]
	public void PushMessageIsLoggedAndANullOneIsNot ()
	{
		Scene.Start ("CAT");
		GameObject push = GameObject.Find ("App42PushLogic");
		// The console is redirected and Debug unmuted only inside try; finally puts both back even
		// when a step throws.
		TextWriter console = Console.Out;
		var log = new StringWriter ();
		Console.SetOut (log);
		Debug.quiet = false;
		try {
			push.SendMessage ("OnGCMLastMessageSuccess", (object)null);
			Scene.Do ("push New words are in!");
		} finally {
			Debug.quiet = true;
			Console.SetOut (console);
		}
		// Only one line is expected, so the null message logged nothing.
		Assert.Equal ("[Log] Push Message is Here: New words are in!" + Environment.NewLine, log.ToString ());
		Assert.Empty (EngineLoop.exceptions);
	}

	[Fact]
	public void SmallPartsDoWhatTheirCallersAsk ()
	{
		// HelpBlockFade: the first level's help fades in with its block and out as it leaves.
		Scene.Start ("CAT", "DOGS");
		var help = ((HelpBlockFade)Resources.FindObjectsOfTypeAll (typeof (HelpBlockFade))[0]).GetComponent<UILabel> ();
		Scene.Play ();
		Scene.Do ("wait 2.5");
		Assert.Equal (1f, help.alpha);
		Scene.ClearLevel ();
		Scene.Do ("wait 1");
		Assert.Equal (0f, help.alpha);

		// RotateConstantSpeed turns by its speed in degrees each frame; ForceUILabelCenter centres its label.
		var spinner = new GameObject ("spinner").AddComponent<RotateConstantSpeed> ();
		spinner.rotateAxis = RotateConstantSpeed.axis.forward;
		spinner.speed = 3f;
		var label = new GameObject ("centred").AddComponent<UILabel> ();
		label.gameObject.AddComponent<ForceUILabelCenter> ();
		// Ten steps at 3 degrees each give 30 degrees about z, compared to three decimal places.
		for (int i = 0; i < 10; i++) EngineLoop.Step ();
		Assert.Equal (30f, spinner.transform.eulerAngles.z, 3);
		Assert.Equal (NGUIText.Alignment.Center, label.alignment);

		// GuiX opens a layout group around its block and closes it after.
		int inside = -1;
		// Two nested groups give a depth of 2 inside, and the depth falls back to 0 once both
		// blocks end.
		GuiX.Vertical (() => GuiX.Horizontal (() => inside = GUILayout.depth));
		Assert.Equal (2, inside);
		Assert.Equal (0, GUILayout.depth);

		// AchievementLogic: achievements kept offline go through GameCenterLogic at the next launch.
		PlayerPrefs.SetString (AchievementLogic.offlineKey, "first_word:100;ten_words:50");
		// The stored string holds name:progress pairs split by semicolons. The load is only queued
		// here, so the 7 s wait lets it run before the reported progress is read.
		UnityEngine.SceneManagement.SceneManager.LoadScene (0);
		Scene.Do ("wait 7");
		Assert.Equal (100.0, Social.progress["first_word"]);
		Assert.Equal (50.0, Social.progress["ten_words"]);
		Assert.False (PlayerPrefs.HasKey (AchievementLogic.offlineKey));
		Assert.Empty (EngineLoop.exceptions);
	}
}
