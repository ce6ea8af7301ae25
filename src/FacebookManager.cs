/// <summary>
/// The player's social network account, signed in through the sign-in SDK; the user id is kept in the profile.
/// </summary>
public class FacebookManager : MonoBehaviorSingleton<FacebookManager>
{
	public bool IsLoggedIn
	{
		get { return SocialSignIn.IsLoggedIn; }
	}

	public void LogIn()
	{
		SocialSignIn.LogIn(OnLogIn);
	}

	private void OnLogIn(string userId)
	{
		if (userId == null)
		{
			AnalyticsManager.LogEvent("FACEBOOK_LOGIN_CANCELLED");
			return;
		}
		AnalyticsManager.LogEvent("FACEBOOK_LOGIN");
		MonoBehaviorSingleton<PlayerAccount>.Instance.facebookData.UserId = userId;
		MonoBehaviorSingleton<PlayerAccount>.Instance.Save();
	}
}
