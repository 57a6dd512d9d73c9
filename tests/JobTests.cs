/*
 * Drives the Adunion4Unity singleton through its calls and checks what the stub SDKs print and
 * what PlayerPrefs holds. The static constructor points Console.Out at one StringWriter; Output
 * returns and clears it, so each check sees only the text printed since the last call. Before each
 * test the constructor drains leftovers and resets NoAds and the stub's paid flag, but not Money,
 * so coin checks compare against the total read at the test's start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.unity3d.player;
using pay.unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class: the tests share the engine's state and run one at a time.
public class JobTests
{
	const string Product = "com.fennoren.invictus.ptr.";
	static readonly StringWriter log = new StringWriter ();
	static readonly string startLog;
	readonly Adunion4Unity ads = Adunion4Unity.Instance;

	static JobTests (){
		Console.SetOut (log);
		// Builds the singleton here so its SDK setup lines go into startLog and not into the first
		// test's output.
		_ = Adunion4Unity.Instance;
		startLog = Output ();
	}

	public JobTests (){
		Output ();
		PlayerPrefs.SetInt ("NoAds", 0);
		UnityPayNovC.paid = false;
	}

	static string Output (){
		var text = log.ToString ();
		log.GetStringBuilder ().Clear ();
		return text;
	}

	[Fact]
	public void StartInitsBothSdksAndHandsThemTheCallbackObjects (){
		Assert.Contains ("[ad SDK] init: android.app.Activity", startLog);
		Assert.Contains ("[ad SDK] setHandleName: AdVedioCallBack", startLog);
		Assert.Contains ("[pay SDK] onCreate: android.app.Activity", startLog);
		Assert.Contains ("[pay SDK] setHandleName: PayCallback", startLog);
	}

	[Fact]
	public void FullScreenAdAndBannerShowUntilNoAdsIsSet (){
		ads.ShowFullScreenAd ("3");
		ads.ShowBanner ("top");
		var shown = Output ();
		Assert.Contains ("[ad SDK] full-screen ad: 3", shown);
		Assert.Contains ("+++ ShowBanner: top", shown);
		PlayerPrefs.SetInt ("NoAds", 1);
		ads.ShowFullScreenAd ("3");
		ads.ShowBanner ("top");
		Assert.Equal ("", Output ());
	}

	[Fact]
	public void DelayedFullScreenAdShowsAfterItsDelayUnlessCancelled (){
		var start = Time.realtimeSinceStartup;
		AdVedioCallBack.Instance.ShowDelayFullScreen ("4");
		// Plays frames until no coroutine is left, which times the whole delay.
		while (MonoBehaviour.PlayFrame ())
			Thread.Sleep (10);
		Assert.InRange (Time.realtimeSinceStartup - start, 0.3f, 3f);
		Assert.Contains ("[ad SDK] full-screen ad: 4", Output ());
		AdVedioCallBack.Instance.ShowDelayFullScreen ("11");
		// Plays frames up to two seconds after start, and no full-screen ad may appear in that
		// time.
		while (Time.realtimeSinceStartup < start + 2 && MonoBehaviour.PlayFrame ())
			Thread.Sleep (10);
		Assert.DoesNotContain ("full-screen ad", Output ());
		AdVedioCallBack.Instance.CancelPauseAd ();
		// After the cancel no coroutine is left to step.
		Assert.False (MonoBehaviour.PlayFrame ());
	}

	[Fact]
	public void VideoCallsItsCallbackOnceWithItsResult (){
		var results = new List<bool> ();
		AdVedioCallBack.Instance.SetCallback (results.Add);
		ads.ShowVideoAd ("1");
		// The stub video always answers "1"; the second show must not call the callback again.
		ads.ShowVideoAd ("1");
		Assert.Equal (new[] { true }, results);
		AdVedioCallBack.Instance.SetCallback (results.Add);
		// Sends a "0" result by hand; the show after it must not reach the cleared callback.
		UnityPlayer.UnitySendMessage ("AdVedioCallBack", "handleResult", "0");
		ads.ShowVideoAd ("1");
		Assert.Equal (new[] { true, false }, results);
	}

	[Fact]
	public void DialogsShowTheRewardAndTheExitQuestion (){
		ads.ShowVideoRewardDlg (100);
		ads.ExitGame ();
		var shown = Output ();
		Assert.Contains ("[ad SDK] alert: Congratulations! Get a double rewards, Gold: 200", shown);
		Assert.Contains ("[ad SDK] exit dialog: Are you sure exit game?", shown);
	}

	[Fact]
	public void PayChargesEachProductUnderItsPayIdAndAnUnknownOneNot (){
		var products = "welcome.offer coin.pack.1a coin.pack.2 coin.pack.3 coin.pack.4 policecruiser offroadcar".Split (' ');
		for (var payId = 0; payId < products.Length; payId++) {
			ads.Pay (Product + products[payId]);
			// Each product's index in the list is the payId its charge must carry.
			Assert.Contains ("[pay SDK] charge: " + payId + " " + Product + products[payId], Output ());
		}
		ads.Pay (Product + "coin.pack.5");
		// An unknown product prints nothing, so no charge was made.
		Assert.Equal ("", Output ());
	}

	[Fact]
	public void UnpaidChargeGrantsNothingAndDropsTheCallback (){
		var coins = PlayerPrefs.GetInt ("Money", 0);
		AdPayCallback.Instance.SetCallback (AdPayCallback.Instance.PayCallback);
		ads.Pay (Product + "coin.pack.2");
		ads.Pay (Product + "offroadcar");
		UnityPayNovC.paid = true;
		ads.Pay (Product + "coin.pack.2");
		// The third charge answers paid, yet coins must stay unchanged, since the callback is
		// expected to be gone after the first unpaid answer.
		Assert.Equal (coins, PlayerPrefs.GetInt ("Money", 0));
		Assert.Equal (0, PlayerPrefs.GetInt ("NoAds", 0));
	}

	[Fact]
	public void PaidCoinPackAddsCoinsAndPayId6RemovesAds (){
		UnityPayNovC.paid = true;
		var coins = PlayerPrefs.GetInt ("Money", 0);
		AdPayCallback.Instance.SetCallback (AdPayCallback.Instance.PayCallback);
		ads.Pay (Product + "coin.pack.2");
		Assert.Equal (coins + 240, PlayerPrefs.GetInt ("Money", 0));
		ads.Pay (Product + "offroadcar");
		// Drains the pay output so the next check sees only the ad call.
		Output ();
		ads.ShowFullScreenAd ("3");
		Assert.DoesNotContain ("full-screen ad", Output ());
	}

	[Fact]
	public void StoreLabelsTakeTheirPrices (){
		var cost = new Text ();
		ads.ChangeText (Product + "coin.pack.3", new Text (), cost);
		Assert.Equal ("US$19.99", cost.text);
		ads.ChangeText2 (cost);
		Assert.Equal ("US$6.49", cost.text);
	}
}
