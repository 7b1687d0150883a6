using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Achievements earned while not signed in wait in PlayerPrefs ("ACHIEVEMENTS_OFFLINE", entries
/// "id:percent" joined by ';'); SendOfflineAchievements reports them through GameCenterLogic once
/// it is signed in, and forgets them.
/// </summary>
public class AchievementLogic : ScriptableObject {

	private static AchievementLogic _instance = null;

	/// <summary>
	/// Created on first access, and every caller shares this one instance.
	/// </summary>
	public static AchievementLogic Instance {
		get {
			if (_instance == null) {
				_instance = ScriptableObject.CreateInstance(typeof(AchievementLogic)) as AchievementLogic;
			}
			return _instance;
		}
	}

	public const string offlineKey = "ACHIEVEMENTS_OFFLINE";

	private Dictionary<string, float> _offline = new Dictionary<string, float>();

	/// <summary>
	/// Reads the achievements kept from earlier sessions.
	/// </summary>
	public void Initialize() {
		_offline.Clear();
		foreach (string entry in PlayerPrefs.GetString(offlineKey, string.Empty).Split(';')) {
			int colon = entry.LastIndexOf(':');
			float percent;
			if (colon > 0 && float.TryParse(entry.Substring(colon + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out percent)) {
				_offline[entry.Substring(0, colon)] = percent;
			}
		}
	}

	public void SendOfflineAchievements() {
		if (!GameCenterLogic.Instance.isInitialized || _offline.Count == 0)
			return;

		foreach (KeyValuePair<string, float> achievement in _offline) {
			GameCenterLogic.Instance.reportAchievement(achievement.Key, achievement.Value);
		}
		_offline.Clear();
		PlayerPrefs.DeleteKey(offlineKey);
	}
}
