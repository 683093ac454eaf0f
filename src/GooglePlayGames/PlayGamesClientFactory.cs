/*
 * Chooses the Play Games client at runtime: inside the Unity editor it returns a DummyClient,
 * otherwise a NativeClient built from the given configuration around a new AndroidClient.
 */
using UnityEngine;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
    using GooglePlayGames.Android;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native;

    internal class PlayGamesClientFactory
    {
        public PlayGamesClientFactory()
        {
        }

        internal static IPlayGamesClient GetPlatformPlayGamesClient(
				PlayGamesClientConfiguration config)
        {
            if (Application.isEditor)
            {
                Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
                return new DummyClient();
            }

            // android if using native client
            Logger.d("Creating Android IPlayGamesClient Client");
            return new NativeClient(config, new AndroidClient());
        }
    }
}
