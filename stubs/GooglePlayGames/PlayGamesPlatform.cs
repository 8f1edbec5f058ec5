// Stand-in for Google Play Games: there is no sign-in service here. A local player signs in at
// once, and each leaderboard keeps the highest score reported to it while signed in.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance { get; private set; }

        public bool authenticated { get; private set; }
        public ILocalUser localUser => this;

        /// <summary>
        /// The platform lives for the run, so a scene loaded anew keeps the player and the scores.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = Instance ?? new PlayGamesPlatform();
        }

        /// <summary>
        /// Makes this platform the one behind Social.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void SignOut()
        {
            authenticated = false;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated)
                scores[board] = Math.Max(score, scores.TryGetValue(board, out var held) ? held : 0);
            callback(authenticated);
        }

        public void ShowLeaderboardUI(string board)
        {
            scores.TryGetValue(board, out var score);
            MonoBehaviour.print("Leaderboard " + board + ": " + score);
        }
    }
}
