// Stand-in for the Unity engine (not Unity itself): the social API. With no platform activated, a
// plain local one answers; it has no sign-in service, so it refuses.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;

		public static ISocialPlatform Active
		{
			get { return active ?? (active = new LocalPlatform()); }
			set { active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

		class LocalPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser { get { return this; } }

			public void Authenticate(Action<bool> callback) { callback(false); }

			public void ReportScore(long score, string board, Action<bool> callback)
			{
				Debug.Log("[Social] Score " + score + " not reported to " + board + ": not signed in.");
				callback(false);
			}

			public void ShowLeaderboardUI() { Debug.Log("[Social] no leaderboard without sign-in"); }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}
}
