// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (ISocialPlatform, ILocalUser, Local):
// a sign-in stand-in. Authenticate signs in the local player (the setting PLAYER_ID, default local-player)
// and answers true; scores are printed and answered true.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string id { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public string id { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			id = Environment.GetEnvironmentVariable("PLAYER_ID") ?? "local-player";
			authenticated = true;
			if (callback != null) callback(true);
		}
		public void SignOut() { authenticated = false; id = null; }
	}

	/// <summary>The platform on a device with no game service: the local player only.</summary>
	public class Local : ISocialPlatform
	{
		readonly LocalUser mUser = new LocalUser();
		public ILocalUser localUser { get { return mUser; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("[social] " + mUser.id + " scores " + score + " on " + board);
			if (callback != null) callback(true);
		}
		public void ShowAchievementsUI() { Debug.Log("[social] achievements shown"); }
		public void ShowLeaderboardUI() { Debug.Log("[social] leaderboard shown"); }
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		static ISocialPlatform sActive;
		public static ISocialPlatform Active { get { return sActive ?? (sActive = new Local()); } set { sActive = value; } }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}
