// Stand-in for the mobile ad service: no ad network is called. It keeps whether the banner is created
// and shown and whether an interstitial is requested, and logs each change once.
using UnityEngine;

public static class GoogleMobileAdsPlugin {

	public enum AdSize { SmartBanner }

	public static bool bannerCreated, bannerShown, interstitialRequested;
	public static int interstitialsShown;

	public static void CreateBannerView (string adUnitId, AdSize adSize, bool positionAtTop) {
		bannerCreated = true;
		Debug.Log("ad stand-in: banner created");
	}
	public static void RequestBannerAd (bool isTesting) {
		Debug.Log("ad stand-in: banner requested");
	}
	public static void ShowBannerView () {
		if(bannerCreated && !bannerShown) {
			bannerShown = true;
			Debug.Log("ad stand-in: banner shown");
		}
	}
	public static void HideBannerView () {
		if(bannerShown) {
			bannerShown = false;
			Debug.Log("ad stand-in: banner hidden");
		}
	}
	public static void CreateInterstitial (string adUnitId) {
		interstitialRequested = false;
	}
	public static void RequestInterstitial (bool isTesting) {
		interstitialRequested = true;
		Debug.Log("ad stand-in: interstitial requested");
	}
	public static void ShowInterstitial () {
		if(interstitialRequested) {
			interstitialRequested = false;
			interstitialsShown++;
			Debug.Log("ad stand-in: interstitial shown");
		}
	}
}
