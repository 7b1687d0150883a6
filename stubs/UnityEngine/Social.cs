// Part of the UnityEngine stand-in (not the engine): Social against a local board kept in memory.
// Sign-in succeeds at once; other players' rows come from Social.AddScore (the start or a test).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		void Authenticate(Action<bool, string> callback);
		bool authenticated { get; }
	}

	public interface IScore
	{
		long value { get; set; }
		string userID { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class Profile : IUserProfile
		{
			public string userName { get; set; }
			public string id { get { return userName; } }
		}

		class LocalUser : Profile, ILocalUser
		{
			public bool authenticated { get; set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; if (callback != null) callback(true); }
			public void Authenticate(Action<bool, string> callback) { authenticated = true; if (callback != null) callback(true, ""); }
		}

		class Score : IScore
		{
			public long value { get; set; }
			public string userID { get; set; }
		}

		static LocalUser user = new LocalUser { userName = "Player" };
		static readonly Dictionary<string, List<Score>> boards = new Dictionary<string, List<Score>>();
		/// <summary>Achievement progress reported through ReportProgress, by id.</summary>
		public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		/// <summary>The signed-in player (user name and id "Player"); Authenticate succeeds at once.</summary>
		public static ILocalUser localUser { get { return user; } }

		static List<Score> Board(string id)
		{
			List<Score> b;
			if (!boards.TryGetValue(id ?? "", out b)) boards[id ?? ""] = b = new List<Score>();
			return b;
		}
		static void Put(string board, string name, long score, bool keepBest)
		{
			var b = Board(board);
			var row = b.Find(s => s.userID == name);
			if (row == null) b.Add(new Score { userID = name, value = score });
			else if (!keepBest || score > row.value) row.value = score;
		}

		/// <summary>Another player's row on the local board (replaces that player's earlier row).</summary>
		public static void AddScore(string leaderboardId, string userName, long score) { Put(leaderboardId, userName, score, false); }

		/// <summary>Keeps the local user's best; fails when not signed in.</summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated) Put(board, user.userName, score, true);
			if (callback != null) callback(user.authenticated);
		}

		/// <summary>Every row of the board, highest first; the user id is the player's name.</summary>
		public static void LoadScores(string board, Action<IScore[]> callback)
		{
			var rows = new List<Score>(Board(board));
			var sorted = new List<Score>();
			foreach (var r in rows)
			{
				int i = 0;
				while (i < sorted.Count && sorted[i].value >= r.value) i++;
				sorted.Insert(i, r);
			}
			var result = new IScore[sorted.Count];
			for (int i = 0; i < sorted.Count; i++)
				result[i] = new Score { userID = sorted[i].userID, value = sorted[i].value };
			if (callback != null) callback(result);
		}

		/// <summary>Records the progress under the id in Social.progress; fails when not signed in.</summary>
		public static void ReportProgress(string achievementID, double value, Action<bool> callback)
		{
			if (user.authenticated) progress[achievementID] = value;
			if (callback != null) callback(user.authenticated);
		}

		internal static void Reset() { user = new LocalUser { userName = "Player" }; boards.Clear(); progress.Clear(); }
	}
}
