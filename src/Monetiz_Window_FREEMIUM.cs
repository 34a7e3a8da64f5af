using UnityEngine;
using FyberPlugin;

/// <summary>
/// Freemium rewards. A raised adVideoStart asks Fyber for a rewarded video; a video watched to the
/// end pays what CurrencyType names: 2 an extra minute (A_AbilProc.extraMinute), 3 the cash bonus
/// (A_AbilProc.bonusMoney). Purchase is the billing callback.
/// </summary>
public class Monetiz_Window_FREEMIUM : MonoBehaviour {

	public static bool adVideoStart = false;
	public static int CurrencyType = 0;

	void Awake () {
		adVideoStart = false;
		FyberCallback.AdAvailable -= VideoAvailable;
		FyberCallback.AdAvailable += VideoAvailable;
		FyberCallback.AdFinished -= VideoFinished;
		FyberCallback.AdFinished += VideoFinished;
	}

	void Update () {
		if (adVideoStart)
		{
			adVideoStart = false;
			RewardedVideoRequester.Create().Request();
		}
	}

	static void VideoAvailable (Ad ad) {
		ad.Start();
	}

	static void VideoFinished (AdResult result) {
		if (result.Message == "CLOSE_FINISHED")
		{
			if (CurrencyType == 2) A_AbilProc.extraMinute = true;
			if (CurrencyType == 3) A_AbilProc.bonusMoney = true;
		}
	}

	/// <summary>
	/// Billing callback (result 0 = completed, product = requested id 1..12). No pack sizes are
	/// known, so a completed purchase only takes the ads off for the session; the banners then hide
	/// (A_MainMenuProc).
	/// </summary>
	public static void Purchase (int result, int product) {
		if (result == 0) AWE_trueGlobal.AdsRemoved = true;
	}
}
