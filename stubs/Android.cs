// Stand-in for the Java side of Android: Unity's player class and the ad and pay SDKs, which print what they would show.
using System;
using UnityEngine;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject ("android.app.Activity");

		public static void UnitySendMessage (string objectName, string methodName, string message){
			GameObject.SendMessage (objectName, methodName, message);
		}
	}
}

namespace com.sdkUnityC
{
	// The ad SDK: every video is watched to the end.
	public static class UnityApiNovC
	{
		static string handleName;

		public static void init (AndroidJavaObject activity){
			Console.WriteLine ("[ad SDK] init: " + activity);
		}

		public static void setHandleName (AndroidJavaObject activity, string name){
			Console.WriteLine ("[ad SDK] setHandleName: " + name);
			handleName = name;
		}

		public static void showFullAd (AndroidJavaObject activity, string type){
			Console.WriteLine ("[ad SDK] full-screen ad: " + type);
		}

		public static void showVideo (AndroidJavaObject activity, string type){
			Console.WriteLine ("[ad SDK] video ad: " + type);
			com.unity3d.player.UnityPlayer.UnitySendMessage (handleName, "handleResult", "1");
		}

		public static void showExitDialog (AndroidJavaObject activity, string message){
			Console.WriteLine ("[ad SDK] exit dialog: " + message);
		}

		public static void showAlertDialog (string message){
			Console.WriteLine ("[ad SDK] alert: " + message);
		}
	}
}

namespace pay.unity
{
	// The billing SDK: every charge answers unpaid; only a test's own call may set paid.
	public static class UnityPayNovC
	{
		static string handleName;
		internal static bool paid;

		public static void onCreate (AndroidJavaObject activity){
			Console.WriteLine ("[pay SDK] onCreate: " + activity);
		}

		public static void setHandleName (string name){
			Console.WriteLine ("[pay SDK] setHandleName: " + name);
			handleName = name;
		}

		public static void doCharge (int payId, string payStr){
			Console.WriteLine ("[pay SDK] charge: " + payId + " " + payStr);
			com.unity3d.player.UnityPlayer.UnitySendMessage (handleName, "handleResult", (paid ? "1," : "0,") + payId + "," + payStr);
		}
	}
}
