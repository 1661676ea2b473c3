// Stand-in for Unity's Social API: each call is passed to Social.Active, the platform that a
// plug-in such as GooglePlayGames makes active. Not Unity.
using System;

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { AllTime }

	public enum UserScope { Global }

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface IScore
	{
		string userID { get; }
		long value { get; }
		string formattedValue { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		TimeScope timeScope { get; set; }
		UserScope userScope { get; set; }
		string title { get; }
		IScore[] scores { get; }
		void LoadScores (Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
		void ReportScore (long score, string board, Action<bool> callback);
		void ShowAchievementsUI ();
		void LoadUsers (string[] userIDs, Action<IUserProfile[]> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		/// <summary>
		/// Null until a plug-in sets it, so any call before that throws; Unity falls back to a
		/// default platform of its own.
		/// </summary>
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) { Active.ReportProgress (achievementID, progress, callback); }
		public static void ReportScore (long score, string board, Action<bool> callback) { Active.ReportScore (score, board, callback); }
		public static void ShowAchievementsUI () { Active.ShowAchievementsUI (); }
		public static void LoadUsers (string[] userIDs, Action<IUserProfile[]> callback) { Active.LoadUsers (userIDs, callback); }
	}
}
