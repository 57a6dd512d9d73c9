/*
 * Receives purchase results as comma-separated strings, records the ad-free purchase and passes
 * the result to whichever one-shot callback a caller registered beforehand. Awake publishes the
 * component as a singleton that persists across scenes; Adunion4Unity creates it during its own
 * initialization.
 */
using UnityEngine;

public class AdPayCallback : MonoBehaviour
{
	private System.Action callback;

	/// <summary>
	/// At most one of the two callbacks fires per result, and the parameterless one takes
	/// precedence when both are set.
	/// </summary>
	private System.Action<string> callback_Str;

	private static AdPayCallback mInstance;
	public static AdPayCallback Instance {  get { return mInstance;} }
	void Awake(){
		Debug.Log("+++AdPayCallback Awake: ");
		mInstance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// Expects "status,payId,payStr"; for "1,6,x" the ad-free flag is stored and the callback
	/// receives "x". Both callbacks are cleared afterwards whatever the status, so each
	/// registration serves exactly one result.
	/// </summary>
	public void handleResult(string result){
		Debug.Log("+++AdPayCallback handleResult: " + result);
		if (!string.IsNullOrEmpty (result)) {
			string[] rets = result.Split(',');
			if (rets[0].Equals("1")) {
				Debug.Log("+++AdPayCallback payid : " + rets[1]);
				Debug.Log("+++AdPayCallback payStr : " + rets[2]);
				CheckADFree(int.Parse(rets[1]));
				if(null != callback){
					callback();
					callback = null;
				} else if(null != callback_Str){
					callback_Str(rets[2]);
					callback_Str = null;
				}
			}
		}
		callback = null;
		callback_Str = null;


	}

	public void SetCallback(System.Action<string> action){
		callback_Str = action;
	}

	public void SetCallback(System.Action action){
		callback = action;
	}

	/// <summary>
	/// Only pay id 6 stores NoAds=1, which ShowBanner and ShowFullScreenAd in Adunion4Unity read
	/// before showing ads.
	/// </summary>
	public void CheckADFree(int payID){
		if (payID == 6) {
			PlayerPrefs.SetInt ("NoAds", 1);
		}
	}

	/// <summary>
	/// Strings not listed grant nothing.
	/// </summary>
	public void PayCallback(string payStr){
		switch(payStr){
		case "com.fennoren.invictus.ptr.coin.pack.1a":
			Profile.MoneyCheat(40);
			break;
		case "com.fennoren.invictus.ptr.coin.pack.2":
			Profile.MoneyCheat(240);
			break;
		case "com.fennoren.invictus.ptr.coin.pack.3":
			Profile.MoneyCheat(1200);
			break;
		case "com.fennoren.invictus.ptr.coin.pack.4":
			Profile.MoneyCheat(4000);
			break;
		}
	}
}
