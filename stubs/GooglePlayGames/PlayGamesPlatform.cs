// Stand-in for the Play Games plug-in (not the plug-in): the platform and clients that
// src/GooglePlayGames/PlayGamesClientFactory hands out. There is no sign-in service here, so every
// client refuses sign-in and score reports, and the leaderboard only logs.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		readonly IPlayGamesClient client;

		PlayGamesPlatform(IPlayGamesClient client) { this.client = client; }

		/// <summary>Gets the client from the factory and becomes Social.Active.</summary>
		public static PlayGamesPlatform Activate()
		{
			PlayGamesPlatform platform = new PlayGamesPlatform(
				PlayGamesClientFactory.GetPlatformPlayGamesClient(PlayGamesClientConfiguration.DefaultConfiguration));
			Social.Active = platform;
			return platform;
		}

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback) { client.Authenticate(callback); }

		public void ReportScore(long score, string board, Action<bool> callback) { client.ReportScore(board, score, callback); }

		public void ShowLeaderboardUI() { client.ShowLeaderboardUI(); }
	}
}

namespace GooglePlayGames.BasicApi
{
	public interface IPlayGamesClient
	{
		void Authenticate(Action<bool> callback);
		void ReportScore(string board, long score, Action<bool> callback);
		void ShowLeaderboardUI();
	}

	public class PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new PlayGamesClientConfiguration();
	}

	public class DummyClient : IPlayGamesClient
	{
		public void Authenticate(Action<bool> callback)
		{
			OurUtils.Logger.d("Sign-in refused: no Play Games service here.");
			callback(false);
		}

		public void ReportScore(string board, long score, Action<bool> callback)
		{
			OurUtils.Logger.d("Score " + score + " not reported to " + board + ": not signed in.");
			callback(false);
		}

		public void ShowLeaderboardUI() { OurUtils.Logger.d("ShowLeaderboardUI: not signed in."); }
	}
}

namespace GooglePlayGames.Android
{
	public class AndroidClient { }
}

namespace GooglePlayGames.Native
{
	/// <summary>The device client; it refuses as the editor's does.</summary>
	public class NativeClient : BasicApi.DummyClient
	{
		public NativeClient(BasicApi.PlayGamesClientConfiguration config, Android.AndroidClient androidClient) { }
	}
}

namespace GooglePlayGames.OurUtils
{
	public static class Logger
	{
		public static void d(string message) { Debug.Log("[Play Games] " + message); }
	}
}
