/*
 * Wraps native Android ad and payment classes through JNI and is created lazily on the first
 * Instance access. Init resolves both classes and the current activity, initializes both native
 * sides, then creates the two callback GameObjects and registers their names natively, so results
 * reach AdVedioCallBack and AdPayCallback. Full-screen and banner calls respect the NoAds
 * preference that AdPayCallback sets, and Pay(string) turns product strings into numeric ids
 * before calling the native charge.
 */
using UnityEngine;
using UnityEngine.UI;

public class Adunion4Unity
{
	private readonly string AndroidAdClassName = "com.sdkUnityC.UnityApiNovC";
	private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
	private readonly string AndroidPayClassName = "pay.unity.UnityPayNovC";

	private static Adunion4Unity mInstance;
	private AndroidJavaClass mAndroidAdClass;
	private AndroidJavaClass mAndroidPayClass;
	private AndroidJavaObject mAndroidGameObj;
	private AndroidJavaObject mActivity;
	/// <summary>
	/// Init runs once, when the first access creates the instance; the two callback singletons
	/// remain null until that happens.
	/// </summary>
	public static Adunion4Unity Instance {
		get {
			if(mInstance == null){
				mInstance = new Adunion4Unity();
				mInstance.Init ();
			}
			return mInstance;
		}
	}

	private bool isShowVideoIcon = false;

	void Init(){
		
		if(null == mAndroidAdClass)
		{
			mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
		}
		
		if(null == mAndroidPayClass){
			mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
		}

		if (null == mActivity) {
			using(AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerName))
			{
				mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
		}

		if(mAndroidAdClass != null && mActivity != null)
		{
			mAndroidAdClass.CallStatic("init",mActivity);
		}

		if(mAndroidPayClass != null && mActivity != null)
		{
			mAndroidPayClass.CallStatic("onCreate",mActivity);
		}

		// The name handed to the native side must equal the GameObject name; AddComponent runs the
		// component's Awake, which sets its Instance.
		var adCallback = new GameObject ();
		adCallback.name = "AdVedioCallBack";
		SetHandleName (adCallback.name);
		adCallback.AddComponent<AdVedioCallBack> ();

		var callback = new GameObject ();
		callback.name = "PayCallback";
		if(mAndroidPayClass != null){
			mAndroidPayClass.CallStatic("setHandleName", callback.name);
		}

		callback.AddComponent<AdPayCallback> ();
	}

	void SetHandleName(string name){
		mAndroidAdClass.CallStatic("setHandleName",mActivity, name);
	}

	/// <summary>
	/// After the NoAds check this only logs; no native banner call is made.
	/// </summary>
	public void ShowBanner(string position){
		if (PlayerPrefs.GetInt ("NoAds", 0) != 0) {
			return;
		}
		Debug.Log ("+++ ShowBanner: "+position);
	}

	public void CloseBanner(){
		Debug.Log ("+++ CloseBanner: ");
	}

	/// <summary>
	/// Any nonzero NoAds value suppresses the ad.
	/// </summary>
	public void ShowFullScreenAd(string type){
		if (PlayerPrefs.GetInt ("NoAds", 0) != 0) {
			return;
		}
		Debug.Log ("+++ ShowFullScreenAd: "+type);
		mAndroidAdClass.CallStatic("showFullAd",mActivity,type);
	}

	/// <summary>
	/// Video ads do not check NoAds.
	/// </summary>
	public void ShowVideoAd(string type){
		Debug.Log ("+++ ShowVideoAd: "+type);
		mAndroidAdClass.CallStatic("showVideo",mActivity,type);
	}

	public void MoreGame(){
		Debug.Log ("+++ MoreGame: ");
	}

	public void ExitGame(){
		if(mAndroidAdClass != null)
		{
			Debug.Log ("+++ ExitGame: ");
			mAndroidAdClass.CallStatic("showExitDialog",mActivity,"Are you sure exit game?");
		}
	}

	public void Toast(string msg){
		Debug.Log ("+++ Show Toast:" +msg);
		mAndroidAdClass.CallStatic("showAlertDialog",msg);
	}

	public void Pay(int payid , string payStr){
		if(mAndroidPayClass != null)
		{
			Debug.Log ("+++ pay id: " + payid);
			Debug.Log ("+++ pay Str: " + payStr);
			mAndroidPayClass.CallStatic("doCharge" , payid, payStr);
		}
	}

	/// <summary>
	/// Product strings map to ids 0 through 6, and id 6 is the one AdPayCallback treats as ad-free.
	/// Unrecognized strings start no charge.
	/// </summary>
	public void Pay(string payStr){
		switch(payStr){
		case "com.fennoren.invictus.ptr.welcome.offer":
			Pay (0 , payStr);
			break;
		case "com.fennoren.invictus.ptr.coin.pack.1a":
			Pay (1 , payStr);
			break;
		case "com.fennoren.invictus.ptr.coin.pack.2":
			Pay (2 , payStr);
			break;
		case "com.fennoren.invictus.ptr.coin.pack.3":
			Pay (3 , payStr);
			break;
		case "com.fennoren.invictus.ptr.coin.pack.4":
			Pay (4 , payStr);
			break;
		case "com.fennoren.invictus.ptr.policecruiser":
			Pay (5 , payStr);
			break;
		case "com.fennoren.invictus.ptr.offroadcar":
			Pay (6 , payStr);
			break;
		}
	}

	/// <summary>
	/// Displays twice the given amount, so 50 shows as 100.
	/// </summary>
	public void ShowVideoRewardDlg(int gold){
		Toast (string.Format ("Congratulations! Get a double rewards, Gold: {0}", gold*2));
		
	}
	
	/// <summary>
	/// Only the cost label of the four coin packs changes; amountText is just logged, and other ids
	/// leave both labels as they are.
	/// </summary>
	public void ChangeText(string id ,Text amountText, Text costText){
		Debug.Log ("+++ id: " + id + " amount: " + amountText.text + " price: " + costText.text);
		switch(id){
		case "com.fennoren.invictus.ptr.coin.pack.1a":
			costText.text = "US$1.99";
			break;
		case "com.fennoren.invictus.ptr.coin.pack.2":
			costText.text = "US$6.49";
			break;
		case "com.fennoren.invictus.ptr.coin.pack.3":
			costText.text = "US$19.99";
			break;
		case "com.fennoren.invictus.ptr.coin.pack.4":
			costText.text = "US$49.99";
			break;
		}
	}
	
	/// <summary>
	/// Overwrites the label with one fixed price regardless of its current text.
	/// </summary>
	public void ChangeText2(Text carPriceText){
		Debug.Log ("+++ carPrice: " + carPriceText.text);
		carPriceText.text = "US$6.49";
	}

}
