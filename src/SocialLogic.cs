using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

/// <summary>
/// The level board through Social: sign in, post the player's score, load every row into
/// LeadboardList. The score screen hears back through its ScoreSaved(bool) and
/// DrawScoreList(rows) methods when it is active.
/// </summary>
public class SocialLogic : ScriptableObject {

	private static SocialLogic _instance = null;

	/// <summary>
	/// Created on first access, and every caller shares this one instance.
	/// </summary>
	public static SocialLogic Instance {
		get {
			if (_instance == null) {
				_instance = ScriptableObject.CreateInstance(typeof(SocialLogic)) as SocialLogic;
			}
			return _instance;
		}
	}

	public const string leaderboardId = "level_board";

	/// <summary>
	/// Signs in if needed, then loads the board so friends' rows are known when a level starts.
	/// </summary>
	public void Initialize() {
		if (Social.localUser.authenticated) {
			LoadScore();
			return;
		}
		Social.localUser.Authenticate((bool success) => {
			Debug.Log("social: sign-in " + success);
			if (success) {
				LoadScore();
			}
		});
	}

	public void PostScore(int score) {
		Social.ReportScore(score, leaderboardId, (bool success) => {
			Debug.Log("social: score " + score + " posted: " + success);
			TellScoreScreen("ScoreSaved", success);
		});
	}

	public void LoadScore() {
		Social.LoadScores(leaderboardId, (IScore[] scores) => {
			List<SocialLogicHighscoreItem> rows = LeadboardList.Instance.items;
			rows.Clear();
			foreach (IScore score in scores) {
				rows.Add(new SocialLogicHighscoreItem(score.userID, score.value));
			}
			Debug.Log("social: loaded " + rows.Count + " rows");
			TellScoreScreen("DrawScoreList", rows);
		});
	}

	private static void TellScoreScreen(string method, object value) {
		ScreenScore screen = FindObjectOfType(typeof(ScreenScore)) as ScreenScore;
		if (screen != null) {
			screen.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}
