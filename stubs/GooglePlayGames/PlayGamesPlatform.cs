// Stand-in for Google Play Games (GooglePlayGames): Activate makes it Social's platform; Authenticate signs the
// local player in; ReportProgress and ReportScore print what they report and call back. GooglePlayGames.BasicApi
// is imported by FirstTime and nothing is used from it.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private class LocalPlayer : ILocalUser
        {
            public bool authenticated { get; set; }
        }

        private static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

        private readonly LocalPlayer player = new LocalPlayer();

        public ILocalUser localUser
        {
            get { return player; }
        }

        public static void Activate()
        {
            Social.Active = instance;
            Debug.Log("PlayGames: platform activated");
        }

        public void Authenticate(ILocalUser user, Action<bool> callback)
        {
            player.authenticated = true;
            Debug.Log("PlayGames: local player signed in");
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!player.authenticated)
            {
                callback(false);
                return;
            }
            Debug.Log("PlayGames: achievement " + achievementID + " progress " + progress + " reported");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!player.authenticated)
            {
                callback(false);
                return;
            }
            Debug.Log("PlayGames: score " + score + " reported to " + board);
            callback(true);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
}
