using UnityEngine;

public class AppsFlyerStartup : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("YOUR_APP_ID");
        // Callback object and methods are named by string, so renaming them breaks delivery.
        AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");
    }

}
