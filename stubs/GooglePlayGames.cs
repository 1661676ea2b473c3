// Stand-in for the Google Play Games plug-in: no service is reached. The local player signs in at
// once; scores and achievement progress are kept in memory; the screens it would show are logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform ();

		public readonly Dictionary<string, double> achievements = new Dictionary<string, double> ();
		readonly Dictionary<string, List<Score>> boards = new Dictionary<string, List<Score>> ();
		readonly Player player = new Player ();

		public static void Activate () { Social.Active = Instance; }

		public ILocalUser localUser { get { return player; } }

		public void SignOut () { player.authenticated = false; }

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			// Stores progress and reports success at once, whether or not the player signed in, as
			// ReportScore does for scores; the plug-in sends both to the service and gives its
			// callback false when nobody is signed in.
			achievements [achievementID] = progress;
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			if (!boards.ContainsKey (board))
				boards [board] = new List<Score> ();
			boards [board].Add (new Score { userID = player.id, value = score });
			callback (true);
		}

		public ILeaderboard CreateLeaderboard () { return new Leaderboard { platform = this }; }

		public void LoadUsers (string[] userIDs, Action<IUserProfile[]> callback)
		{
			callback (userIDs.Select (id => id == player.id ? (IUserProfile)player : null).ToArray ());
		}

		public void ShowAchievementsUI () { Debug.Log ("Showing achievements"); }

		public void ShowLeaderboardUI (string leaderboardId) { Debug.Log ("Showing leaderboard " + leaderboardId); }

		class Player : ILocalUser
		{
			public bool authenticated { get; set; }
			public string userName { get { return "Player"; } }
			public string id { get { return "player-1"; } }

			public void Authenticate (Action<bool> callback)
			{
				authenticated = true;
				callback (true);
			}
		}

		class Score : IScore
		{
			public long value { get; set; }
			public string userID { get; set; }
			public string formattedValue { get { return value.ToString (); } }
		}

		class Leaderboard : ILeaderboard
		{
			public PlayGamesPlatform platform;
			public string id { get; set; }
			public TimeScope timeScope { get; set; }
			public UserScope userScope { get; set; }
			public string title { get { return id; } }
			public IScore[] scores { get; private set; }

			// Best first.
			public void LoadScores (Action<bool> callback)
			{
				platform.boards.TryGetValue (id, out List<Score> board);
				scores = (board ?? new List<Score> ()).OrderByDescending (s => s.value).ToArray ();
				callback (true);
			}
		}
	}
}
