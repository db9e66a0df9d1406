// Stand-in for UnityEngine's Social API and UnityEngine.SocialPlatforms' interfaces and Local platform (no service is reached; a local player signs in).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Social.Active falls back to a Local platform on every platform here, including those where
    /// Unity would pick Game Center, and each static Social call forwards to it. All Local
    /// instances, and PlayGamesPlatform, share one static user, so signing in through any of them
    /// signs in everywhere.
    /// </summary>
    public static class Social
    {
        private static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get { return active ?? (active = new Local()); }
            set { active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static IAchievement CreateAchievement()
        {
            return Active.CreateAchievement();
        }

        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }

    // Forgets the outside services' state (sign-in, reports, ads, store, language) between runs.
    internal static class OutsideServices
    {
        internal static void Reset()
        {
            Local.Clear();
            GooglePlayGames.PlayGamesPlatform.Clear();
            Heyzap.HZIncentivizedAd.Clear();
            Heyzap.HZInterstitialAd.Clear();
            UnityEngine.Purchasing.StandardPurchasingModule.allowed = 0;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        void ReportProgress(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        IAchievement CreateAchievement();
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        public string userName { get { return "Player"; } }
        public string id { get { return "local"; } }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            if (callback != null) callback(true);
        }
    }

    public class Achievement : IAchievement
    {
        private readonly ISocialPlatform platform;
        public string id { get; set; }
        public double percentCompleted { get; set; }

        internal Achievement(ISocialPlatform platform) { this.platform = platform; }

        public void ReportProgress(Action<bool> callback)
        {
            platform.ReportProgress(id, percentCompleted, callback);
        }
    }

}

namespace UnityEngine.SocialPlatforms
{
    using UnityEngine.SocialPlatforms.Impl;

    // The editor's local platform. What a signed-in player reports is kept in the static lists
    // below (ReportedScores, AchievementProgress, LeaderboardUIShown, AchievementsUIShown), which
    // a run can read back; Engine.Reset signs out and empties them.
    public class Local : ISocialPlatform
    {
        public static readonly List<KeyValuePair<string, long>> ReportedScores = new List<KeyValuePair<string, long>>();
        public static readonly Dictionary<string, double> AchievementProgress = new Dictionary<string, double>();
        public static int LeaderboardUIShown;
        public static int AchievementsUIShown;
        internal static LocalUser user = new LocalUser();

        internal static void Clear()
        {
            ReportedScores.Clear();
            AchievementProgress.Clear();
            LeaderboardUIShown = 0;
            AchievementsUIShown = 0;
            user = new LocalUser();
            Social.Active = null;
        }

        public ILocalUser localUser { get { return user; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok) ReportedScores.Add(new KeyValuePair<string, long>(board, score));
            if (callback != null) callback(ok);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated && achievementID != null;
            if (ok)
            {
                double old;
                AchievementProgress.TryGetValue(achievementID, out old);
                AchievementProgress[achievementID] = Math.Max(old, progress);
            }
            if (callback != null) callback(ok);
        }

        public IAchievement CreateAchievement()
        {
            return new Achievement(this);
        }

        public void ShowAchievementsUI() { if (user.authenticated) AchievementsUIShown++; }
        public void ShowLeaderboardUI() { if (user.authenticated) LeaderboardUIShown++; }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform : Local
    {
        /// <summary>
        /// Here the class extends Local, and resetting only clears the shared local progress and
        /// always reports true, where Unity's resets achievements on Game Center.
        /// </summary>
        public static void ResetAllAchievements(Action<bool> callback)
        {
            AchievementProgress.Clear();
            if (callback != null) callback(true);
        }
    }
}
