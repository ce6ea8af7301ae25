/*
 * Chooses the backend address that the ad commands post to, and drives their polling. A persistent
 * singleton picks an address from beSelector, and on Android and iOS a redirect URL set at startup
 * takes precedence. GetURL returns the chosen address, and Update ticks CmdGetAd and CmdAdShowed
 * every frame so their pending requests are checked.
 */
using UnityEngine;

public class BlackLordInfo : MonoBehaviorSingleton<BlackLordInfo>
{
	public const string RESERR_BEGIN = "[err]";
	public const string RESERR_END = "[/err]";
	public const float TIMEOUT = 10.0f;

	public enum BackendSelector
	{
		PlatformSelect = 0,
		SandboxEnv = 1,
		AlwaysUseiOS = 2,
		AlwaysUseAndroid = 3,
		AlwaysUseElse = 4
		,DevEnv = 5
		,QAEnv = 6
	};
	
	public BackendSelector beSelector;
	public bool showDebugMessages;

	private string serverRedirectUrl = null;

	public string backendAddressiOS  = "http://backend-prod.example/doi_game";   // default production address for iOS
	public string backendAddressAndroid = "http://backend-prod.example/doi_game";   // default production address for Android
	public string backendAddressElse = "http://backend-prod.example/doi_game";   // default production address
	public string backendAddressDev = "http://backend-dev.example/doi_game";   // Development app
	public string backendAddressQA = "http://backend-qa.example/doi_game";   // QA address
	public string backendAddressSandbox = "http://127.0.0.1:8888/doi_game";    // default sandbox address
	public string backendAddressRoot = "http://127.0.0.1:8888/";    // default sandbox address
	
	public float timeOut = 10.0f;

	protected override void Initialize() {
		// Keeps the object alive across scene loads, so the per-frame Update that finishes pending
		// ad requests keeps running.
		DontDestroyOnLoad (this);

		// Only PlatformSelect on Android or iOS sets a redirect; on other platforms GetURL falls
		// through to backendAddressElse.
		if(beSelector == BackendSelector.PlatformSelect){
			if(Application.platform == RuntimePlatform.Android){
				SetServerRedirectUrl(backendAddressAndroid);
			}else if(Application.platform == RuntimePlatform.IPhonePlayer){
				SetServerRedirectUrl(backendAddressiOS);
			}
		}
	}

	void Update() {
		CmdGetAd.Update();
		CmdAdShowed.Update();
	}

	public void SetServerRedirectUrl(string url){
		serverRedirectUrl = url;
	}

	public void ResetServerRedirectUrl(){
		serverRedirectUrl = null;
	}

	public string GetURL() {
		// A non-empty redirect wins over every selector; ResetServerRedirectUrl clears it so the
		// selector applies again.
		if(!string.IsNullOrEmpty(serverRedirectUrl)){
			return serverRedirectUrl;
		}
		
		if(beSelector == BackendSelector.PlatformSelect){
			return backendAddressElse;
		}
		if (beSelector == BackendSelector.SandboxEnv)
			return backendAddressSandbox;
		if (beSelector == BackendSelector.DevEnv)
			return backendAddressDev;
		if (beSelector == BackendSelector.QAEnv)
			return backendAddressQA;
		if (beSelector == BackendSelector.AlwaysUseiOS)
			return backendAddressiOS;
		if (beSelector == BackendSelector.AlwaysUseAndroid)
			return backendAddressAndroid;
	
		// AlwaysUseElse reaches this line and returns backendAddressElse, just as PlatformSelect
		// does when no redirect is set.
		return backendAddressElse;
	}
	
	public string GetRootURL() {
		return backendAddressRoot;
	}
}
