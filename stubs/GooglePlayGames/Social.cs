// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms) as the
// sign-in and achievements service: the local platform signs the player in, keeps reported
// progress and scores (progress readable through Social.ReportedProgress), and its UI
// calls print a line.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
    }

    public enum UserState { Online, Offline }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    /// <summary>The platform Social uses until another is made active (Unity's local one).</summary>
    public class Local : ISocialPlatform
    {
        private readonly LocalUser user = new LocalUser("Local user", "0");

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated && Social.RecordProgress(achievementID, progress);
            if (callback != null) callback(ok);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated && Social.RecordScore(board, score);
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

        public LocalUser(string name, string userId)
        {
            userName = name;
            id = userId;
        }

        public void Authenticate(Action<bool> callback)
        {
            isAuthenticated = true;
            if (callback != null) callback(true);
        }

        public bool authenticated { get { return isAuthenticated; } }
        public bool underage { get { return false; } }
        public string userName { get; private set; }
        public string id { get; private set; }
        public bool isFriend { get { return false; } }
        public UserState state { get { return isAuthenticated ? UserState.Online : UserState.Offline; } }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        private static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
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

        /// <summary>For tests: forgets kept progress and scores and returns to the local platform.</summary>
        public static void ResetForTest()
        {
            lock (sync)
            {
                progress.Clear();
                scores.Clear();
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

        internal static bool RecordScore(string board, long score)
        {
            if (string.IsNullOrEmpty(board)) return false;
            lock (sync)
            {
                long old;
                if (!scores.TryGetValue(board, out old) || score > old) scores[board] = score;
            }
            return true;
        }
    }
}
