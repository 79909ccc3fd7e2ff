// Stand-in for the Google Play Games sign-in service: the local player signs in, reported
// progress and scores are kept in memory, and the windows it would open are printed as lines.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public bool SavedGames { get; private set; }

        public class Builder
        {
            bool savedGames;
            public Builder EnableSavedGames() { savedGames = true; return this; }
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration { SavedGames = savedGames };
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            /// <summary>
            /// Sign-in always succeeds at once and calls back true, with no window and no failure
            /// path, unlike the real service.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Engine.Print("[play games] signed in");
                callback?.Invoke(true);
            }
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
        }

        public static PlayGamesPlatform Instance { get; private set; }
        public static bool DebugLogEnabled { get; set; }
        public PlayGamesClientConfiguration Configuration { get; private set; }
        public readonly Dictionary<string, double> Progress = new Dictionary<string, double>();
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        readonly LocalUser user = new LocalUser();

        public ILocalUser localUser => user;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) =>
            Instance = new PlayGamesPlatform { Configuration = configuration };

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void SignOut()
        {
            user.authenticated = false;
            Engine.Print("[play games] signed out");
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok) Progress[achievementID] = Math.Max(progress, Progress.TryGetValue(achievementID, out double old) ? old : 0);
            Engine.Print($"[play games] achievement {achievementID} {progress:0.#} %{(ok ? "" : " refused: not signed in")}");
            callback?.Invoke(ok);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok) Scores[board] = Math.Max(score, Scores.TryGetValue(board, out long old) ? old : 0);
            Engine.Print($"[play games] score {score} to {board}{(ok ? "" : " refused: not signed in")}");
            callback?.Invoke(ok);
        }

        /// <summary>
        /// Only achievements already reported appear, each with its highest reported percentage,
        /// not every achievement the game defines on the service.
        /// </summary>
        public void LoadAchievements(Action<IAchievement[]> callback) =>
            callback(Progress.Select(p => (IAchievement)new Achievement { id = p.Key, percentCompleted = p.Value }).ToArray());

        public void ShowAchievementsUI() => Engine.Print("[play games] achievements window: " + string.Join(", ", Progress.Keys));
        public void ShowLeaderboardUI() => Engine.Print("[play games] leaderboards window");
        public void ShowLeaderboardUI(string leaderboardId) =>
            Engine.Print($"[play games] leaderboard window {leaderboardId}: best {(Scores.TryGetValue(leaderboardId, out long s) ? s : 0)}");
    }
}
