/*
 * Signs the player in to the platform's game service through Unity's Social API and opens the
 * leaderboard UI, signing in first when no user is authenticated yet.
 */
using UnityEngine;

public static class LeaderboardHandler
{
    public static void Activate()
    {
        Social.localUser.Authenticate(success => Debug.Log("Signed in to the game service: " + success));
    }

    public static void ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            // A failed sign-in shows nothing and reports no error to the caller.
            Social.localUser.Authenticate(success =>
            {
                if (success)
                    Social.ShowLeaderboardUI();
            });
        }
    }
}
