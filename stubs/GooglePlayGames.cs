// Stand-in for the Google Play Games plugin (GooglePlayGames.PlayGamesPlatform, PlayGamesUserProfile):
// sign-in takes a local player at once, each leaderboard keeps its best score, and the leaderboard
// screen is written as a line.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesUserProfile : IUserProfile
    {
        public string userName { get; }
        public string id { get; }
        public string avatarUrl { get; }

        public PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
        {
            userName = displayName;
            id = playerId;
            this.avatarUrl = avatarUrl;
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();
        public Dictionary<string, long> bestScores = new Dictionary<string, long>();
        public ILocalUser localUser { get; } = new LocalUser();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool signedIn = localUser.authenticated;
            if (signedIn && (!bestScores.TryGetValue(board, out long best) || score > best)) bestScores[board] = score;
            callback(signedIn);
        }

        public void ShowLeaderboardUI(string board) => Console.WriteLine($"Leaderboard {board}: best {bestScores[board]}");

        class LocalUser : PlayGamesUserProfile, ILocalUser
        {
            public LocalUser() : base("Player", "local", "") { }
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }
    }
}
