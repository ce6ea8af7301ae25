/*
 * Records that the rate prompt should not be shown again, saves the account and closes its popup
 * with a Cancel result.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatePopUp : MonoBehaviour
{
	public Button noThanksButton;

	public void DontAskAgain()
	{
		MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings.RateAppDontAskAgain = true;
		MonoBehaviorSingleton<PlayerAccount>.Instance.Save();
		this.gameObject.GetComponent<GUI3DPopup>().Close(PopupResult.Cancel,false);
	}
}
