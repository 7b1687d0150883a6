using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The rows SocialLogic last loaded from the level board, highest first.
/// </summary>
public class LeadboardList : ScriptableObject {

	private static LeadboardList _instance = null;

	/// <summary>
	/// Created on first access, and every caller shares this one instance.
	/// </summary>
	public static LeadboardList Instance {
		get {
			if (_instance == null) {
				_instance = ScriptableObject.CreateInstance(typeof(LeadboardList)) as LeadboardList;
			}
			return _instance;
		}
	}

	public List<SocialLogicHighscoreItem> items = new List<SocialLogicHighscoreItem>();

	/// <summary>
	/// Reloads the rows when the player is already signed in; SocialLogic fills them otherwise.
	/// </summary>
	public void Initialize() {
		if (Social.localUser.authenticated) {
			SocialLogic.Instance.LoadScore();
		}
	}

	/// <summary>
	/// The first (best) row of another player whose score lies in [min, max], or null. The
	/// signed-in player's own row is skipped.
	/// </summary>
	public SocialLogicHighscoreItem GetFriend(int min, int max) {
		string self = Social.localUser.id;
		foreach (SocialLogicHighscoreItem item in items) {
			if (item.username != self && item.score >= min && item.score <= max) {
				return item;
			}
		}
		return null;
	}
}
