// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms) as the
// sign-in and achievements service: the local platform signs the player in, keeps reported
// progress (readable through Social.ReportedProgress), and its UI calls print a line.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    /// <summary>The platform Social uses until another is made active (Unity's local one).</summary>
    public class Local : ISocialPlatform
    {
        private readonly LocalUser user = new LocalUser();

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated && Social.RecordProgress(achievementID, progress);
            if (callback != null) callback(ok);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("[Social] Achievements UI");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("[Social] Leaderboard UI");
        }
    }

    /// <summary>A signed-in-on-request local player.</summary>
    public class LocalUser : ILocalUser
    {
        private bool isAuthenticated;

        public void Authenticate(Action<bool> callback)
        {
            isAuthenticated = true;
            if (callback != null) callback(true);
        }

        public bool authenticated { get { return isAuthenticated; } }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        private static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get
            {
                if (active == null) active = new Local();
                return active;
            }
            set { active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }

        /// <summary>For tests: the progress the service keeps per achievement id (the highest reported).</summary>
        public static IReadOnlyDictionary<string, double> ReportedProgress
        {
            get { lock (sync) return new Dictionary<string, double>(progress); }
        }

        /// <summary>For tests: forgets kept progress and returns to the local platform.</summary>
        public static void ResetForTest()
        {
            lock (sync)
            {
                progress.Clear();
                active = null;
            }
            GooglePlayGames.PlayGamesPlatform.ResetForTest();
        }

        internal static bool RecordProgress(string id, double value)
        {
            if (string.IsNullOrEmpty(id)) return false;
            lock (sync)
            {
                double old;
                if (!progress.TryGetValue(id, out old) || value > old) progress[id] = value;
            }
            return true;
        }
    }
}
