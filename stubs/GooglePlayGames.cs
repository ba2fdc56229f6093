// Stand-in for the Google Play Games plugin (GooglePlayGames, GooglePlayGames.BasicApi): a local
// social platform whose user signs in at once and whose leaderboards keep the best score per board
// in memory and print when shown.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    /// <summary> Client settings; only whether saved games are on. </summary>
    public class PlayGamesClientConfiguration
    {
        internal bool savedGames;

        public class Builder
        {
            private bool savedGames;

            public Builder EnableSavedGames()
            {
                savedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { savedGames = savedGames };
            }
        }
    }
}

namespace GooglePlayGames
{
    /// <summary>
    /// The Play Games social platform. Activate makes it UnityEngine.Social.Active. The local user
    /// signs in whenever asked; ReportScore from a signed-in user keeps the best score per board
    /// (read through Scores) and prints "[Leaderboard] report SCORE to BOARD".
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;

        private readonly PlayGamesLocalUser user;
        private readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        private PlayGamesPlatform()
        {
            user = new PlayGamesLocalUser(this);
        }

        /// <summary> Prints each call of the platform with "[PlayGames]" when on. </summary>
        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Log("initialized" + (configuration != null && configuration.savedGames ? " with saved games" : ""));
        }

        /// <summary> Makes the platform the active social platform and returns it. </summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Log("activated");
            return Instance;
        }

        /// <summary> Best score by leaderboard id (a stand-in member, for tests and the host). </summary>
        public IReadOnlyDictionary<string, long> Scores
        {
            get { return scores; }
        }

        /// <summary> TEST HOOK: forgets every kept score and signs the user out. </summary>
        public void ResetForTest()
        {
            scores.Clear();
            user.authenticated = false;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void Authenticate(ILocalUser localUser, Action<bool> callback)
        {
            user.authenticated = true;
            Log("signed in as " + user.userName);
            if (callback != null)
            {
                callback(true);
            }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok)
            {
                long best;
                if (!scores.TryGetValue(board ?? "", out best) || score > best)
                {
                    scores[board ?? ""] = score;
                }
                Console.WriteLine("[Leaderboard] report " + score + " to " + board);
            }
            if (callback != null)
            {
                callback(ok);
            }
        }

        /// <summary> Prints one board: "[Leaderboard BOARD] SCORE", or "no score". </summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            long best;
            Console.WriteLine("[Leaderboard " + leaderboardId + "] "
                + (scores.TryGetValue(leaderboardId ?? "", out best) ? best.ToString() : "no score"));
        }

        private static void Log(string message)
        {
            if (DebugLogEnabled)
            {
                Console.WriteLine("[PlayGames] " + message);
            }
        }

        private class PlayGamesLocalUser : ILocalUser
        {
            private readonly PlayGamesPlatform platform;

            public PlayGamesLocalUser(PlayGamesPlatform platform)
            {
                this.platform = platform;
            }

            public string userName
            {
                get { return "Player"; }
            }

            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                platform.Authenticate(this, callback);
            }
        }
    }
}
