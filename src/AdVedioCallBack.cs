/*
 * Relays rewarded-video results to a one-shot bool callback and schedules delayed full-screen ads
 * through Adunion4Unity. Adunion4Unity's initialization creates this component's GameObject, and
 * Awake then publishes the singleton and keeps it across scenes.
 */
using UnityEngine;
using System.Collections;

public class AdVedioCallBack : MonoBehaviour
{
	private System.Action<bool> callback_Bool;

	private static AdVedioCallBack mInstance;
	public static AdVedioCallBack Instance {  get { return mInstance;} }
	void Awake(){
		Debug.Log("+++AdVedioCallBack Awake: ");
		mInstance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// Result "1" invokes the callback with true and clears it, so the trailing check finds
	/// nothing; an empty result or any other number reaches that check and reports false instead.
	/// </summary>
	public void handleResult(string result){
		Debug.Log("+++AdVedioCallBack handleResult: " + result);
		if (!string.IsNullOrEmpty (result)) {
			if (int.Parse(result) == 1) {
				Debug.Log ("+++AdVedioCallBack");
				if(null != callback_Bool){
					callback_Bool(true);
					callback_Bool = null;
				}
			}
		}
		
		if(null != callback_Bool){
			callback_Bool(false);
			callback_Bool = null;
		}
	}
	
	public void SetCallback(System.Action<bool> action){
		callback_Bool = action;
	}


	/// <summary>
	/// Waits on realtimeSinceStartup, so the delay still elapses while Time.timeScale is zero: "11"
	/// waits 5 seconds, anything else 0.3 seconds.
	/// </summary>
	IEnumerator IEShowDelay(string adNumber)
	{
		Debug.Log ("+++ IEnumerator IEShowDelay()");
		var delay = 0f;
		if (adNumber == "11") {
			delay = 5f;
		} else {
			delay = 0.3f;
		}
		float endTime = Time.realtimeSinceStartup + delay;
		while (Time.realtimeSinceStartup < endTime) {
			yield return 0;
		}
		Adunion4Unity.Instance.ShowFullScreenAd (adNumber);
		Debug.Log ("+++ Show Delay Ad after "+delay+" seconds");
	}

	/// <summary>
	/// Stopping first leaves at most one delayed ad pending; the string form of StartCoroutine is
	/// required so that StopCoroutine by name can find it.
	/// </summary>
	public void ShowDelayFullScreen(string adNumber){
		this.CancelPauseAd ();
		Debug.Log ("+++ void ShowDelayFullScreen(string adNumber)");
		StartCoroutine ("IEShowDelay", adNumber);
	}

	public void CancelPauseAd(){
		Debug.Log ("+++ void CancelPauseAd()");
		StopCoroutine ("IEShowDelay");
	}

}
