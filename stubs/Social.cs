// Stand-in for the game service behind Unity's Social API, a sign-in service not rebuilt: signs in a local player.
using System;

namespace UnityEngine;

public class LocalUser
{
    public bool authenticated;

    public void Authenticate(Action<bool> callback)
    {
        authenticated = true;
        callback(true);
    }
}

public static class Social
{
    public static LocalUser localUser = new LocalUser();

    public static void ShowLeaderboardUI() => Debug.Log("Leaderboard UI opened");
}
