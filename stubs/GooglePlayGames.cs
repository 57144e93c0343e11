// Stand-in for Google Play Games, a sign-in service that cannot run here: it activates, and prints
// each achievement increment. Sign-in, the leaderboard and scores go through UnityEngine.Social.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;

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
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform();
        }

        public static void Activate() => Debug.Log("Play Games activated");

        public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
        {
            Debug.Log("Achievement " + achievementId + " incremented by " + steps);
            callback(true);
        }
    }
}
