// The start: plays Unity's part for the scripts in src/ and makes the game's calls, one a line, read from standard input.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

// Each line is one call: the first word picks it and the rest of the line, spaces included, is its
// one argument, or "" for a one-word line, so "Toast hello there" calls Toast("hello there").
var ads = Adunion4Unity.Instance;
string line;
while ((line = Console.ReadLine ()) != null) {
	var words = line.Trim ().Split (' ', 2);
	var arg = words.Length > 1 ? words[1] : "";
	switch (words[0]) {
	case "ShowBanner": ads.ShowBanner (arg); break;
	case "CloseBanner": ads.CloseBanner (); break;
	case "ShowFullScreenAd": ads.ShowFullScreenAd (arg); break;
	// int.Parse throws on a non-numeric argument, which ends the program.
	case "ShowVideoRewardDlg": ads.ShowVideoRewardDlg (int.Parse (arg)); break;
	case "Toast": ads.Toast (arg); break;
	case "ExitGame": ads.ExitGame (); break;
	case "MoreGame": ads.MoreGame (); break;
	case "ShowVideoAd":
		AdVedioCallBack.Instance.SetCallback (result => Console.WriteLine ("video result: " + result));
		ads.ShowVideoAd (arg);
		break;
	case "ShowDelayFullScreen": AdVedioCallBack.Instance.ShowDelayFullScreen (arg); break;
	case "CancelPauseAd": AdVedioCallBack.Instance.CancelPauseAd (); break;
	case "Pay":
		AdPayCallback.Instance.SetCallback (AdPayCallback.Instance.PayCallback);
		ads.Pay (arg);
		// Prints the stored coin total and NoAds flag, both read with a default of 0, to show what
		// the charge granted.
		Console.WriteLine ("coins: " + PlayerPrefs.GetInt ("Money", 0) + ", NoAds: " + PlayerPrefs.GetInt ("NoAds", 0));
		break;
	case "ChangeText":
		var cost = new Text ();
		// The first label is a throwaway; only the second, price label is printed.
		ads.ChangeText (arg, new Text (), cost);
		Console.WriteLine ("price: " + cost.text);
		break;
	case "ChangeText2":
		var carPrice = new Text ();
		ads.ChangeText2 (carPrice);
		Console.WriteLine ("price: " + carPrice.text);
		break;
	// "wait 1.5" plays frames for 1.5 seconds, stopping sooner once no coroutine is left.
	case "wait": PlayFrames (double.Parse (arg)); break;
	default: Console.WriteLine ("unknown call: " + line); break;
	}
}
// Once input ends, frames play until no coroutine is left.
PlayFrames (double.MaxValue);

// Plays engine frames for that many seconds, or until no coroutine is left.
static void PlayFrames (double seconds){
	var clock = Stopwatch.StartNew ();
	while (MonoBehaviour.PlayFrame () && clock.Elapsed.TotalSeconds < seconds)
		Thread.Sleep (16);
}
