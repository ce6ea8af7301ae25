/// <summary>
/// Asks for the Facebook prompt once after a first promo code redemption, or once per run on every
/// fifth session while the player is logged out and has not opted out.
/// </summary>
public class ConnectFacebookEval : PriorityEvaluatorBase
{
    private const int MIN_SESSIONS = 5;

    private static bool HasShownInCurrentSession = false;

    public override bool Evaluate()
    {
        PlayerAccountSettings sett = MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings;

        if (!MonoBehaviorSingleton<FacebookManager>.Instance.IsLoggedIn && sett.redeemedPromoCodeForTheFirstTime)
        {
            // Clearing the flag makes this trigger fire only once.
            sett.redeemedPromoCodeForTheFirstTime = false;
            return true;
        }

        if (!sett.connectFBNeverShow && !MonoBehaviorSingleton<FacebookManager>.Instance.IsLoggedIn && sett.contSessions % MIN_SESSIONS == 0 
            && !HasShownInCurrentSession)
        {
            HasShownInCurrentSession = true;
            return true;
        }

        return false;
    }
}
