/*
 * Redeems a gift or promo code over HTTP and reports the outcome through an event. RedeemCode
 * starts a coroutine on this component that posts to the redeem endpoint. The coroutine polls
 * until the request finishes or ten seconds pass, then raises OnPromoCodeRedeemed once.
 */
using System.Collections;
using UnityEngine;
using System.Text;
using MessiGamesSDK;

public class PromoCodes : MonoBehaviorSingleton<PromoCodes>  {
    private const int TIME_OUT = 10;
    private static PromoCodes instance;
		
	public static PromoCodes Instance{
		
		get{
			if(instance == null){
                // With no instance yet, a new GameObject is created to host one, so the property
                // never returns null.
                GameObject go = new GameObject();
                instance = go.AddComponent<PromoCodes>();
			}
			return instance;
		}
	}

    #region Events
    public event OnPromoCodeRedeemed OnPromoCodeRedeemed;
    #endregion

    #region Public methods
    /// <summary>
    /// Redeems gift code or promo code.
    /// Gift codes are for redeeming early access to the game for other platforms.
    /// Promo codes work at a game level and can be generated to reward users.
    /// </summary>
    /// <param name="code">Code.</param>
    public void RedeemCode(string code){
        StartCoroutine(RedeemCodeCoroutine(code));
    }


    protected IEnumerator RedeemCodeCoroutine(string code) {
        // Sending a body, even an empty JSON object, makes WWW issue a POST.
        byte[] postData = Encoding.UTF8.GetBytes("{}");
        WWW www = new WWW(string.Format("http://beta.api.game-network.example/v2/giftpin/accounts/YOUR_ACCOUNT_ID/redeem/{0}", System.Uri.EscapeDataString(code ?? string.Empty)), postData);

        float timer = 0f;
        bool failed = false;
        while (!www.isDone){
            if(timer > TIME_OUT){
                failed = true;
                break;
            }
            // Unscaled time keeps the timeout running while the game's time scale is zero.
            timer += Time.unscaledDeltaTime;
            yield return null;
        }

        // Subscribers must attach before calling RedeemCode; with none attached, the result is
        // dropped.
        if(OnPromoCodeRedeemed != null) {
            if(failed){
                www.Dispose();
                OnPromoCodeRedeemed(null, "TIME OUT");
            }else{
                OnPromoCodeRedeemed(www.text, www.error);
            }
        }
        www.Dispose();
    } 
    #endregion
}
