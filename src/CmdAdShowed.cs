/*
 * Reports to the backend that an ad was shown and hands the result to a callback. AdWasShowed
 * posts the ad id and the Base64-encoded device id. Update, called by BlackLordInfo each frame,
 * then polls the static state until the reply arrives or the timeout passes. Only one request is
 * tracked, so a new call replaces the pending request and its callback.
 */
using UnityEngine;
using MessiGamesSDK;

public class CmdAdShowed : MonoBehaviour {
	private const string RES_BEGIN = "[res]";
	private const string RES_END = "[/res]";
	
	private static WWW www;
	private static bool waiting = false;
	private static float accumTime = 0;
	private static BlackLordRes beRes;

	public static void AdWasShowed(int adId, BlackLordRes cbfn) {
		beRes = cbfn;

		string strencoded = StringUtil.EncodeTo64(Utils.GetDeviceUniqueId());

		// For example, ad 7 gives a dt value of 7, then a dot, then the encoded device id.
		string dataencoded = string.Format("{0}.{1}",adId,strencoded);

		WWWForm form = new WWWForm();
		form.AddField("op", "aws");
		form.AddField("dt", dataencoded);
		
		www = new WWW(BlackLordInfo.Instance.GetURL(), form);
		
		waiting = true;
		accumTime = 0;
	}
	
	public static void Update () {
		if (waiting) {
			if (www.isDone) {
				waiting = false;
				if (www.error == null) {
					string strresp = System.Text.Encoding.ASCII.GetString(www.bytes);
					
					if (strresp != null) {
						// Get the response
						int resbeginpos = strresp.IndexOf(RES_BEGIN);
						if (resbeginpos != -1) {
							// The length is the end-tag index minus the start minus five, the
							// start tag's length. For [res]abc[/res] it is 8-0-6+1 = 3, giving
							// abc. A missing end tag makes the length negative, and Substring
							// throws.
							string strinside = strresp.Substring(resbeginpos+RES_BEGIN.Length, strresp.IndexOf(RES_END)-resbeginpos-RES_END.Length+1);
							beRes(true, strinside);
							return;
						} else {
							// Get the error
							int errbeginpos = strresp.IndexOf(BlackLordInfo.RESERR_BEGIN);
							if (errbeginpos != -1) {
								string strinside = strresp.Substring(errbeginpos+BlackLordInfo.RESERR_BEGIN.Length, strresp.IndexOf (BlackLordInfo.RESERR_END)-errbeginpos-BlackLordInfo.RESERR_END.Length+1);
								beRes(false, strinside);
							} else {
								beRes(false, "Error parsing the response from server. Response: "+strresp+" Error: "+www.error);
							}
							return;
						}
					} else {
						beRes(false, "The response was null");
						return;
					}
				} else {
					beRes(false, www.error);
				}
			} else {
				accumTime += Time.deltaTime;
				if (accumTime > BlackLordInfo.TIMEOUT) {
					Debug.Log ("Timeout");
					waiting = false;
					beRes(false, www.error);
				}
			}
		}
	}
}
