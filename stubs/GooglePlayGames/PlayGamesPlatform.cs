// Stand-in for the Play Games plug-in's platform: signing in succeeds for one local player; while
// signed in, achievements and scores are kept in memory for the run; the overlays print what is kept.
// As with the online service, every answer comes back on the game's thread in a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalPlayer : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Later(callback, true);
            }
        }

        static PlayGamesPlatform instance;
        readonly LocalPlayer player = new LocalPlayer();
        readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }
        public static bool DebugLogEnabled { get; set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(); }

        /// <summary>Makes the platform the one that Social answers through.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return player; } }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (player.authenticated)
                achievements[achievementID] = Math.Max(progress, achievements.TryGetValue(achievementID, out double had) ? had : 0);
            Later(callback, player.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (player.authenticated)
            {
                if (!scores.ContainsKey(board)) scores[board] = new List<long>();
                scores[board].Add(score);
            }
            Later(callback, player.authenticated);
        }

        /// <summary>The player's row: the rank of the last score posted among the scores kept on that board.</summary>
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            var data = new LeaderboardScoreData();
            if (player.authenticated && scores.TryGetValue(leaderboardId, out List<long> kept))
                data.PlayerScore = new PlayerScore(1 + kept.Count(s => s > kept[kept.Count - 1]));
            Later(callback, data);
        }

        public void ShowAchievementsUI()
        {
            if (!player.authenticated) { Console.WriteLine("achievements: no player is signed in"); return; }
            Console.WriteLine("achievements: " + (achievements.Count == 0 ? "none yet" : string.Join(", ", achievements.Keys)));
        }

        public void ShowLeaderboardUI()
        {
            if (!player.authenticated) { Console.WriteLine("leaderboards: no player is signed in"); return; }
            Console.WriteLine("leaderboards: " + (scores.Count == 0 ? "no score yet" : string.Join(", ", scores.Select(b => b.Key + " " + b.Value.Max()))));
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (!player.authenticated) { Console.WriteLine("leaderboard " + leaderboardId + ": no player is signed in"); return; }
            Console.WriteLine("leaderboard " + leaderboardId + ": " + (scores.TryGetValue(leaderboardId, out List<long> kept) ? "best " + kept.Max() : "no score yet"));
        }

        /// <summary>Runs the callback in the next frame, from a helper object of the scene.</summary>
        static void Later<T>(Action<T> callback, T answer)
        {
            if (callback == null) return;
            if (CallbackRunner.runner == null)
                CallbackRunner.runner = new GameObject("PlayGamesCallbacks").AddComponent<CallbackRunner>();
            CallbackRunner.runner.queue.Enqueue(() => callback(answer));
        }

        class CallbackRunner : MonoBehaviour
        {
            internal static CallbackRunner runner;
            internal readonly Queue<Action> queue = new Queue<Action>();

            void Update()
            {
                for (int waiting = queue.Count; waiting > 0; waiting--) queue.Dequeue()();
            }
        }

        class PlayerScore : IScore
        {
            public PlayerScore(int rank) { this.rank = rank; }
            public int rank { get; }
        }
    }
}
