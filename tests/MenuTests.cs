/*
 * Drives the running game through Scene and EngineLoop to check the menus and side screens from
 * end to end. Each test builds a scene from level words and plays, clears or times out a level. It
 * then sends click, wait and swipe commands through Scene.Do and reads back the "show" dump,
 * PlayerPrefs, opened URLs and the state name. Later steps depend on prefs written by earlier
 * steps in the same test, so the order of steps matters. Every test ends by requiring that
 * EngineLoop caught no exceptions.
 */
using System.IO;
using System.Linq;
using I2.Loc;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the menus and side screens: the complete screen, master mode,
/// the side menu, rocket skins and removing ads, the leaderboard, privacy consent.
/// </summary>
public class MenuTests
{
	static bool Shown (string name)
	{
		// This is a substring match on the whole dump, so a bare button name also matches an entry
		// that carries attributes, such as a radio sprite.
		return Scene.Do ("show").Contains (name);
	}

	// Lets the level's clock run out and waits for the score screen to settle.
	static void TimeOut ()
	{
		// The 70 second limit must outlast the level's own time limit. The extra 3 seconds let the
		// score screen finish its transition before the test clicks anything.
		Assert.True (Scene.Until (() => Scene.State == "GameOverState", 70f));
		EngineLoop.Run (3f);
	}

	[Fact]
	public void FinishingTheLastLevelShowsCompleteWithMasterModeResetAndLinks ()
	{
		// A single one-letter level, so clearing it completes the whole game.
		Scene.Start ("A");
		Scene.Play ();
		Scene.ClearLevel ();
		Assert.True (Scene.Until (() => Scene.State == "GameCompleteState", 10f));
		// The fireworks are checked 0.1 s in, while the particles still play, and the 3 s wait
		// that follows lets the complete screen settle.
		EngineLoop.Run (0.1f);
		var fireworks = Object.FindObjectOfType<CompleteExplosion> ().GetComponentsInChildren<ParticleSystem> ();
		Assert.Contains (fireworks, p => p.isPlaying);
		EngineLoop.Run (3f);
		Assert.Contains ("txtScore \"Complete!\"", Scene.Do ("show"));

		// Both commands go in one Do call. The rate button opens BaseService.rateUrl and the store
		// button opens a developer page.
		Scene.Do ("click btnRateApp", "click btnStore");
		Assert.Contains (BaseService.rateUrl, Application.openedURLs);
		Assert.Contains (Application.openedURLs, url => url.Contains ("/store/apps/developer"));

		// Master mode: a fresh run from level 1 once the master screen's swap is closed.
		Scene.Do ("click btnMastermode", "wait 1.5", "click btnMasterSwap", "click btnMasterClose", "wait 5");
		Assert.Equal (1, PlayerPrefs.GetInt ("MASTERMODE"));
		Scene.Play ();
		// The fresh run shows level "01" and its rocket hit counter starts again from 0.
		Assert.Equal ("01", Scene.Label ("txtScore").text);
		Assert.Equal (0, Scene.Logic.rocketHits);
		Scene.ClearLevel ();
		Assert.True (Scene.Until (() => Scene.State == "GameCompleteState", 10f));
		EngineLoop.Run (3f);
		// Once a master run has finished, the complete screen no longer offers the master button,
		// and the master top score is saved as 99.
		Assert.False (Shown ("btnMastermode"));
		Assert.Equal (99, PlayerPrefs.GetInt ("SCORE_TOP_MASTER"));

		// Reset asks first, then clears every saved key and returns home.
		Scene.Do ("click btnReset");
		Assert.Contains ("txtReset \"Clear all progress?\"", Scene.Do ("show"));
		Scene.Do ("click btnResetOk", "wait 5");
		// Both master keys are gone after the reset.
		Assert.False (PlayerPrefs.HasKey ("SCORE_TOP_MASTER"));
		Assert.False (PlayerPrefs.HasKey ("MASTERMODE"));
		Assert.Equal ("GameBootState", Scene.State);
		Assert.Contains ("txtTap \"Tap to Play!\"", Scene.Do ("show"));
		Assert.Empty (EngineLoop.exceptions);
	}

	[Fact]
	public void MasterScreenSwapsTheModeAndOnlyAChangedModeResetsTheGame ()
	{
		Scene.Start ("CAT");
		Scene.Play ();
		TimeOut ();
		Scene.Do ("click btnMasterMode", "wait 1");
		var master = Object.FindObjectOfType<ScreenMaster> ();
		// At the first time-out, section 0 is fully lit and section 2 is dimmed to 0.4.
		Assert.Equal (1f, master.masterRocketsDefault[0].alpha, 2);   // the section reached is lit
		Assert.Equal (0.4f, master.masterRocketsDefault[2].alpha, 2);

		// Two swaps give back the mode the screen opened with, so closing leaves the score screen
		// and GameOverState as they were.
		Scene.Do ("click btnMasterSwap", "click btnMasterSwap", "click btnMasterClose", "wait 1");
		Assert.False (master.IsActive ());
		Assert.Equal ("GameOverState", Scene.State);
		Assert.True (Shown ("txtScore \"Level 1\""));

		Scene.Do ("click btnMasterMode", "wait 1");
		Assert.False (master.OutTransition ());                        // open again after a hide
		// One swap does change the mode, so closing saves MASTERMODE as 1 and sends the game back
		// to boot.
		Scene.Do ("click btnMasterSwap", "click btnMasterClose", "wait 5");
		Assert.Equal (1, PlayerPrefs.GetInt ("MASTERMODE"));
		Assert.False (master.IsActive ());
		Assert.Equal ("GameBootState", Scene.State);
		Assert.True (Shown ("txtTap \"Tap to Play!\""));
		Assert.Empty (EngineLoop.exceptions);
	}

	[Fact]
	public void SideMenuOpensClosesSwitchesLanguageKeepsSoundChoicesAndClearsProgress ()
	{
		Scene.Start ("CAT");
		// The privacy popup is dismissed first so that the menu button can be reached.
		Scene.Do ("click btnGDPRPlay", "click btnMenu", "wait 1");
		Assert.True (Shown ("btnSwedish"));
		Scene.Do ("swipe right", "wait 1");
		Assert.False (Shown ("btnSwedish"));
		Scene.Do ("click btnMenu", "wait 1");

		Scene.Do ("click btnSwedish", "wait 0.6");
		Assert.Equal ("Swedish", LocalizationManager.CurrentLanguage);
		Assert.Equal ("Swedish", PlayerPrefs.GetString ("LANGUAGE"));
		// The choice is applied, saved under LANGUAGE and shown as the lit radio.
		Assert.True (Shown ("btnSwedish radio=g_home-radio-on"));

		Scene.Do ("click btnEffects", "wait 0.6", "click btnMusic", "wait 0.6", "click btnGetInTouch", "click btnRate");
		// The two link buttons open their URLs in the order they were clicked.
		Assert.Equal (new[] { "https://example.com/", BaseService.rateUrl }, Application.openedURLs);

		// Closed with the home button and opened again: the choices stick.
		Scene.Do ("click btnMenu", "wait 1");
		Assert.False (Shown ("btnSwedish"));
		Scene.Do ("click btnMenu", "wait 1");
		string menu = Scene.Do ("show");
		Assert.Contains ("btnEffects radio=g_home-radio-off", menu);
		Assert.Contains ("btnMusic radio=g_home-radio-off", menu);
		// A saved 1 goes with the off radio for both sound choices.
		Assert.Equal (1, PlayerPrefs.GetInt ("MUSIC_EFFECTS"));
		Assert.Equal (1, PlayerPrefs.GetInt ("MUSIC_SOUND"));

		Scene.Do ("click btnClearProgress");
		// The confirmation dialog is titled in Swedish because that language is still active.
		Assert.Equal ("Rensa framsteg", NativeDialog.title);
		Scene.Do ("click OK", "wait 5");
		Assert.False (PlayerPrefs.HasKey ("LANGUAGE"));
		Assert.False (PlayerPrefs.HasKey ("MUSIC_EFFECTS"));
		Assert.Equal ("GameBootState", Scene.State);

		// On the score screen: its menu button opens, the overlay closes, and swipes do both.
		Scene.Play ();
		TimeOut ();
		Scene.Do ("click btnMenu", "wait 1");
		Assert.True (Shown ("btnSwedish"));
		Scene.Do ("click btnMenuOverlay", "wait 1");
		Assert.False (Shown ("btnSwedish"));
		Scene.Do ("swipe left", "wait 1");
		Assert.True (Shown ("btnSwedish"));
		Scene.Do ("swipe right", "wait 1");
		Assert.False (Shown ("btnSwedish"));
		Assert.Empty (EngineLoop.exceptions);
	}

	[Fact]
	public void RocketSkinsNeedRemoveAdsThenTheChosenSkinIsSavedAndUsed ()
	{
		// Nothing is paid at first, so Remove Ads only shows the premium notice and the rocket
		// menu stays shut.
		Scene.Start ("CAT");
		Scene.Play ();
		TimeOut ();
		var rocketMenu = Object.FindObjectOfType<ScreenScore> ().RocketMenu;
		Scene.Do ("click btnRockets", "click btnBuyPremium");
		Assert.True (Shown ("txtPremium"));
		Assert.False (PlayerPrefs.HasKey ("RemoveAds"));
		Assert.False (rocketMenu.activeSelf);

		// Marks the store purchase as paid, so the next click saves RemoveAds and opens the rocket
		// menu.
		Billing.Store.paid = true;
		Scene.Do ("click btnBuyPremium");
		Assert.Equal (1, PlayerPrefs.GetInt ("RemoveAds"));
		Assert.True (rocketMenu.activeSelf);
		Assert.False (Shown ("txtPremium"));

		// Picking a skin closes the menu, saves its number under rocketSprite and updates the
		// arrow.
		Scene.Do ("click btnRocket3");
		Assert.False (rocketMenu.activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("rocketSprite"));
		Assert.True (Shown ("arrow=g_home-arrow-3"));

		Scene.Do ("click btnRestart");
		Assert.True (Scene.Until (() => Scene.State == "GamePlayState", 10f));
		// After a restart, every rocket uses the sprite of the chosen skin.
		Assert.All (Scene.Logic.rocketList, r => Assert.Equal ("g_game-rocket-3-enabled", ((Rocket)r).shipActiveSprite.spriteName));
		Assert.Empty (EngineLoop.exceptions);
	}

	[Fact]
	public void ScoreIsPostedToTheBoardAndAFriendInTheLevelsRangeShowsAtLevelStart ()
	{
		Scene.Start ("A", "DOGS");
		// The friend row is added after the scene has started, so the first level's friend label
		// stays empty.
		Social.AddScore (SocialLogic.leaderboardId, "Ann", 1);
		Scene.Play ();
		Scene.ClearLevel ();
		Assert.True (Scene.Until (() => Scene.State == "GamePlayState", 10f));
		TimeOut ();
		Assert.Equal ("", Scene.Label ("txtFriend").text);   // the board was loaded before Ann's row

		Scene.Do ("click btnLeaderboard");
		var rows = LeadboardList.Instance.items.Select (i => i.username + " " + i.score);
		// The board lists the seeded row first and the player's own row second, both with a score
		// of 1.
		Assert.Equal (new[] { "Ann 1", "Player 1" }, rows);

		Scene.Do ("click btnRestart");
		Assert.True (Scene.Until (() => Scene.State == "GamePlayState", 10f));
		EngineLoop.Run (3f);
		// The board is reloaded after the restart, so the friend whose score is in this level's
		// range is shown when the level begins.
		Assert.True (Shown ("txtFriend \"Ann: 1\""));
		Assert.Empty (EngineLoop.exceptions);
	}

	[Fact]
	public void PrivacyPopupShowsOnFirstLaunchOnlyAndBothPanelsToggleConsent ()
	{
		// A new prefs file per run makes this a first launch, and the second Scene.Start reuses
		// the same file to check that consent persists.
		string prefs = Path.Combine (Path.GetTempPath (), "menutests-" + System.Guid.NewGuid () + ".prefs");
		try {
			Scene.Start (() => PlayerPrefs.filePath = prefs, "CAT");
			Assert.True (Shown ("txtGDPR"));
			// The on button toggles: clicking it saves AnalyticsAllowed as 0 and shows the off
			// button.
			Scene.Do ("click btnGDPRSettings", "click btnAnalyticsOn");
			Assert.Equal (0, PlayerPrefs.GetInt ("AnalyticsAllowed"));
			Assert.True (Shown ("btnAnalyticsOff"));
			Scene.Do ("click btnPrivacyClose");

			Scene.Play ();
			TimeOut ();
			Scene.Do ("click btnMenu", "wait 1", "click btnPrivacy", "wait 1");
			Assert.True (Shown ("btnAnalyticsOffScore"));
			// The score screen's privacy panel toggles consent the same way and writes it to the
			// same key.
			Scene.Do ("click btnConsentOnScore");
			Assert.Equal (0, PlayerPrefs.GetInt ("GDPRConsent"));
			Assert.True (Shown ("btnConsentOffScore"));
			Scene.Do ("click btnPrivacyCloseScore");
			Assert.False (Shown ("btnConsentOffScore"));

			Scene.Start (() => PlayerPrefs.filePath = prefs, "CAT");
			Assert.False (Shown ("txtGDPR"));
			Assert.Equal (0, PlayerPrefs.GetInt ("GDPRConsent"));
			Assert.Empty (EngineLoop.exceptions);
		} finally {
			// Points prefs back to the default and deletes the temporary file even if an assertion
			// failed.
			PlayerPrefs.filePath = null;
			File.Delete (prefs);
		}
	}
}
