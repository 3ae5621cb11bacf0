// Stand-ins for the AdMob and AppLovin ad plug-ins and the Flurry analytics plug-in (NerdFlurry):
// the services are not rebuilt; each call prints what it was asked.
using System;

public enum AdMobAndroidAd {
	smartBanner
}

public enum AdMobAdPlacement {
	BottomCenter
}

public static class AdMobAndroid {
	
	static bool interstitialReady;
	
	/// <summary>
	/// A requested interstitial is ready until it is displayed.
	/// </summary>
	public static void requestInterstital (string adUnitId) {
		Console.WriteLine("AdMob requestInterstital " + adUnitId);
		interstitialReady = true;
	}
	
	public static bool isInterstitalReady () {
		return interstitialReady;
	}
	
	public static void displayInterstital () {
		Console.WriteLine("AdMob displayInterstital");
		interstitialReady = false;
	}
	
	public static void createBanner (AdMobAndroidAd type, AdMobAdPlacement placement) {
		Console.WriteLine("AdMob createBanner " + type + " " + placement);
	}
	
	public static void hideBanner (bool hide) {
		Console.WriteLine("AdMob hideBanner " + hide);
	}
}

public static class AppLovin {
	
	public static void ShowInterstitial () {
		Console.WriteLine("AppLovin ShowInterstitial");
	}
}

public class NerdFlurry {
	
	public void StartSession (string apiKey) {
		Console.WriteLine("Flurry StartSession " + apiKey);
	}
	
	public void LogEvent (string eventName, bool timed) {
		Console.WriteLine("Flurry LogEvent " + eventName);
	}
}
