// Stand-in for Google Play Games' PlayGamesPlatform and client configuration (no service is reached; the local player signs in as on Unity's Local platform).
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
    /// <summary>
    /// Sign-in, scores, achievements and both UIs go to a Local platform, whose signed-in user is
    /// shared static state, instead of reaching the Play Games service as the real plugin does.
    /// Saved games work only when the configuration enabled them and that user has authenticated.
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;
        private readonly Local local = new Local();
        private readonly PlayGamesClientConfiguration configuration;
        private SavedGameClient savedGame;

        private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform(PlayGamesClientConfiguration.DefaultConfiguration)); }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform(configuration);
        }

        internal static void Clear() { instance = null; }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        // Only the board the leaderboard UI opens on; no UI is shown here.
        public void SetDefaultLeaderboardForUI(string lbid)
        {
        }

        public ISavedGameClient SavedGame
        {
            get { return savedGame ?? (savedGame = new SavedGameClient(this)); }
        }

        internal bool SavedGamesReady { get { return configuration.IsSavedGamesEnabled && local.localUser.authenticated; } }

        public ILocalUser localUser { get { return local.localUser; } }
        public void ReportScore(long score, string board, Action<bool> callback) { local.ReportScore(score, board, callback); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { local.ReportProgress(achievementID, progress, callback); }
        public IAchievement CreateAchievement() { return local.CreateAchievement(); }
        public void ShowAchievementsUI() { local.ShowAchievementsUI(); }
        public void ShowLeaderboardUI() { local.ShowLeaderboardUI(); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }

    public struct PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        private readonly bool enableSavedGames;

        private PlayGamesClientConfiguration(Builder builder)
        {
            enableSavedGames = builder.savedGames;
        }

        public bool IsSavedGamesEnabled { get { return enableSavedGames; } }

        public class Builder
        {
            internal bool savedGames;

            public Builder EnableSavedGames()
            {
                savedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(this);
            }
        }
    }
}
