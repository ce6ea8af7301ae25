/// <summary>
/// Registers two incentives with IncentivesManager at Start, each one pairing an evaluator, a popup
/// name and a result handler. One is the Facebook connect prompt and the other is the app rating
/// prompt. The handlers act only on a Yes result.
/// </summary>
public class Incentives : UnityEngine.MonoBehaviour
{
    void Start()
    {
        MonoBehaviorSingleton<IncentivesManager>.Instance.AddIncentive(new ConnectFacebookEval(), "LoginFacebook", OnFacebookConnect);
        MonoBehaviorSingleton<IncentivesManager>.Instance.AddIncentive(new RateUsEval(), "Rate", OnRate);
    }

    void OnCloseRateUsIncentive(GUI3DPopup popup, PopupResult res)
    {
    }

    void OnFacebookConnect(GUI3DPopup popup, PopupResult res)
    {
        if (res == PopupResult.Yes)
        {
            MonoBehaviorSingleton<FacebookManager>.Instance.LogIn();
        }
    }

    void OnRate(GUI3DPopup popup, PopupResult res)
    {
        if (res == PopupResult.Yes)
        {
            UnityEngine.Application.OpenURL("market://details?id=com.telbera.messigamesearthrunner");
            // RatedApp is saved at once, which makes RateUsEval return false from now on.
            MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings.RatedApp = true;
            MonoBehaviorSingleton<PlayerAccount>.Instance.Save();
        }
    }
}
