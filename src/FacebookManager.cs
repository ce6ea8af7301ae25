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
		// Null when the player cancelled.
		if (userId == null)
			return;
		MonoBehaviorSingleton<PlayerAccount>.Instance.facebookData.UserId = userId;
		MonoBehaviorSingleton<PlayerAccount>.Instance.Save();
	}
}
