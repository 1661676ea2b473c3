/*
 * Wraps Unity's Social API in static helpers for signing in and out, opening the achievements and
 * leaderboard screens, unlocking achievements, submitting scores and reading a leaderboard's top
 * entry. Start must run on a scene object before these helpers are used, because
 * PlayGamesPlatform.Activate routes Social calls to Google Play Games. The UI, unlock and score
 * helpers sign in first when needed and do their work only in the success callback; failures are
 * only logged. getTopScore writes its result asynchronously into the shared topScoreInfo.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


public class GoogleGameCenter : MonoBehaviour
{


		/// <summary>
		/// Leaderboard and achievement IDs for callers to pass into the helpers below.
		/// </summary>
		public static string leaderboard_most_kills__easy_mode = "LEADERBOARD_ID_EASY_MODE";
		public static string leaderboard_most_kills__hard_mode = "LEADERBOARD_ID_HARD_MODE";
		public static string achievement_2_first_headshot = "ACHIEVEMENT_ID_FIRST_HEADSHOT";

		public static string achievement_1_First_kill = "ACHIEVEMENT_ID_FIRST_KILL";
		public static string achievement_3_have_10_headshots = "ACHIEVEMENT_ID_10_HEADSHOTS";
		public static string achievement_5_perfect_Sniper = "ACHIEVEMENT_ID_PERFECT_SNIPER";
		public static string achievement_4_UnlockALLWeopons = "ACHIEVEMENT_ID_UNLOCK_ALL_WEAPONS";

		/// <summary>
		/// Created by the first getTopScore call and updated in place when scores arrive, so
		/// readers see its defaults until a load succeeds.
		/// </summary>
		public static TopScore topScoreInfo;

		/// <summary>
		/// The defaults stay if loading fails, and name also stays when the top user's profile
		/// cannot be loaded.
		/// </summary>
		public class TopScore{
			public string name = "Alex";
			public long  score = 100;
		}

		void Start(){
				Debug.Log("Building Player....");
				// Makes Play Games the Social.Active platform, which signOut's cast relies on.
				PlayGamesPlatform.Activate();
		}

		public static void beginSignIn () {
			Debug.Log("Trying to SignIn...");
			if (!Social.localUser.authenticated) {
				Social.localUser.Authenticate((bool success) => {
						if (success) {
								Debug.Log("Signed In...");

						} else {

								Debug.Log("Failed to In...");
						}
				});
			}

		}

		public static void signOut () {
			// The cast throws if the active platform is not PlayGamesPlatform; that and any
			// SignOut exception are ignored.
			try {
                    ((PlayGamesPlatform) Social.Active).SignOut();
			} catch(System.Exception){
			}
		}

		public static void showAcievements()  {
			if (!Social.localUser.authenticated) {
				 Social.localUser.Authenticate((bool success) => {
					if (success) {
							Social.ShowAchievementsUI();
					} else {
							Debug.Log("Failed to In...");
					}
				});
		}  else if (Social.localUser.authenticated) {
				Social.ShowAchievementsUI();
		}
		}

		public static void showLeaderboard(string leaderboardid) {
			if (!Social.localUser.authenticated) {
				 Social.localUser.Authenticate((bool success) => {
					if (success) {
							PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardid);

					} else {
							Debug.Log("Failed to In...");
					}
				});
		} else if (Social.localUser.authenticated) {
				PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardid);
		}
		}


		public static void unlockAchievement(string achievementID) {
			if (!Social.localUser.authenticated) {
				Social.localUser.Authenticate((bool success) => {
						if (success) {
								// A progress of 100.0 reports the achievement as fully complete,
								// which unlocks it.
								Social.ReportProgress(achievementID, 100.0, (bool succ) => {
								});
						} else {
								Debug.Log("Failed to In...");
						}
				});
		} else if (Social.localUser.authenticated) {
				Social.ReportProgress(achievementID, 100.0, (bool succ) => {
				});
		}
		}

		public static void SubmitScore(string leaderboardID, int score)
		{
				if (!Social.localUser.authenticated)
				{
						Social.localUser.Authenticate((bool success) =>
						{
								if (success)
								{
										Social.ReportScore(score, leaderboardID, (bool succ) =>
										{
										});
								}
								else
								{
										Debug.Log("Failed to In...");
								}
						});
				}
				else if (Social.localUser.authenticated)
				{
						Social.ReportScore(score, leaderboardID, (bool succ) =>
						{
						});
				}
		}

		public static bool isSignedIn() {
			return Social.localUser.authenticated;
		}



		public static void getTopScore(string leaderboardID){
				if(topScoreInfo == null){
					topScoreInfo = new TopScore();
				}
				// Unlike the other helpers, this authenticates even when already signed in.
				Social.localUser.Authenticate((bool success) =>
				{
						if (success)
						{
							// ask for data
							var lb = PlayGamesPlatform.Instance.CreateLeaderboard();
							lb.id = leaderboardID;
							lb.timeScope = TimeScope.AllTime;
							lb.userScope = UserScope.Global;
							// With all-time, global scope, the first entry is taken as the top
							// score; LoadUsers then resolves its user ID to a display name.
							lb.LoadScores((ok) => {
									if (ok && lb.scores != null && lb.scores.Length > 0) {
												Social.LoadUsers(new string[] {lb.scores[0].userID}, (users) =>
												{
														string msg = "Leaderboard loading: " + lb.title + " count = " + lb.scores.Length;
														IUserProfile u = users.Length > 0 ? users[0] : null;
														IScore s = lb.scores[0];
														// A missing profile shows the raw user ID in the log
														// only.
														msg += "\n" + s.formattedValue + " by " + (u != null ? u.userName : "**unk_" + s.userID + "**");
														Debug.Log(msg);
														if (u != null) {
															topScoreInfo.name =u.userName;
														}
														topScoreInfo.score = s.value;
														Debug.Log("Top User Fetched with UserName:::"+topScoreInfo.name+" Having Score:: "+topScoreInfo.score);
														

												});
									} else {
										Debug.Log("Error retrieving leaderboardi");
									}
							});
						}


				});

		}

}
