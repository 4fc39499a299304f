// Stands in for the Android AdMob bridge (Java class com.teldelin.renretra.renretra) that AdmobController calls through AndroidJavaObject.
using System;
using UnityEngine;

public static class AdPluginStandIn
{
	public const string ClassName = "com.teldelin.renretra.renretra";

	public static string nameId, testDevice, bannerId, interstitialId;
	public static bool bannerInitialised, bannerShown, bannerPaused, interstitialLoaded;
	public static bool adMini;              // what isAdMini answers; a test may set it
	public static int bannerLoads, interstitialsShown;

	static Func<string, string, object[], object> other;

	// Routes the plug-in's class to this stand-in and leaves other classes to the handler set before.
	public static void Install()
	{
		if (AndroidJavaObject.Handler == (Func<string, string, object[], object>)Handle) return;
		other = AndroidJavaObject.Handler;
		AndroidJavaObject.Handler = Handle;
	}

	public static void Reset()
	{
		nameId = testDevice = bannerId = interstitialId = null;
		bannerInitialised = bannerShown = bannerPaused = interstitialLoaded = adMini = false;
		bannerLoads = interstitialsShown = 0;
	}

	/// <summary>
	/// No ad is ever displayed here: calls for the plug-in's class only set these fields and log,
	/// and every method but the two queries returns null.
	/// </summary>
	static object Handle(string className, string method, object[] args)
	{
		if (className != ClassName) return other != null ? other(className, method, args) : null;
		Debug.Log("AdPlugin: " + method);
		switch (method)
		{
			case "initBanner":
				nameId = Arg(args, 0); testDevice = Arg(args, 1); bannerId = Arg(args, 2);
				bannerInitialised = true; bannerLoads++; break;
			case "initInterstitial": interstitialId = Arg(args, 0); break;
			case "reloadAd": if (bannerInitialised) bannerLoads++; break;
			case "killAd": bannerInitialised = bannerShown = false; break;
			case "showAd": bannerShown = bannerInitialised; break;
			case "hideAd": bannerShown = false; break;
			case "pauseAd": bannerPaused = true; break;
			case "resumeAd": bannerPaused = false; break;
			case "loadInterstitial": interstitialLoaded = true; break;
			case "showInterstitial":
				if (interstitialLoaded) { interstitialsShown++; interstitialLoaded = false; Debug.Log("AdPlugin: interstitial shown"); }
				break;
			case "isInterstitialLoaded": return interstitialLoaded;
			case "isAdMini": return adMini;
		}
		return null;
	}

	static string Arg(object[] args, int i) { return args != null && i < args.Length && args[i] != null ? args[i].ToString() : null; }
}
