/*
 * Sets up Google Play Games with saved games and debug logging enabled, activates it as Unity's
 * Social platform, and then asks the local user to sign in.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using ZendaRa;
using UnityEngine;

public class SocialNetworkManager {

    public void GooglePlayLogin(SocialNetworkType socialNetworkType, Action<bool> loginCallback)
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();
        PlayGamesPlatform.InitializeInstance(config);
        // Activate the Google Play Games platform
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate ();
        Social.localUser.Authenticate((bool success) => {
        });
    }

}
