// Stand-in for the Google Play Games plugin for Unity (outside sign-in and achievements service):
// PlayGamesPlatform and its configuration. Activate makes it Social's platform; it signs the
// local player in, keeps reported progress through Social; its reports and UI calls print.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        public class Builder
        {
            /// <summary>
            /// Build gives a configuration with no settings, unlike the plugin's builder, which
            /// carries the options chosen on it.
            /// </summary>
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;
        private static PlayGamesClientConfiguration? configuration;
        private readonly LocalUser user = new LocalUser();

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    if (!configuration.HasValue) configuration = PlayGamesClientConfiguration.DefaultConfiguration;
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null) PlayGamesPlatform.configuration = configuration;
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        internal static void ResetForTest()
        {
            instance = null;
            configuration = null;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        /// <summary>
        /// Progress is only logged and kept locally through Social; the plugin sends it to the
        /// Google Play Games service.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated && Social.RecordProgress(achievementID, progress);
            Debug.Log("[Google Play Games] ReportProgress " + achievementID + " " + progress + (ok ? "" : " (not signed in)"));
            if (callback != null) callback(ok);
        }

        /// <summary>
        /// Only logs a line; the plugin opens the Play Games achievements screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Debug.Log("[Google Play Games] Achievements UI");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("[Google Play Games] Leaderboard UI");
        }
    }
}
