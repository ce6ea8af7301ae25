// Stand-in for the social network's sign-in SDK: no network. A log-in is cancelled unless the host
// (a test's own call) has granted the next one.
using System;

public static class SocialSignIn
{
    static string grantedUserId;
    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get; private set; }

    /// <summary>Host: the next log-in succeeds as this user.</summary>
    public static void GrantNextLogIn(string userId) => grantedUserId = userId;

    /// <summary>Asks the user to log in; the callback gets the user id, or null when cancelled.</summary>
    public static void LogIn(Action<string> callback)
    {
        IsLoggedIn = grantedUserId != null;
        UserId = grantedUserId;
        grantedUserId = null;
        callback?.Invoke(UserId);
    }

    public static void LogOut() { IsLoggedIn = false; UserId = null; }
}
