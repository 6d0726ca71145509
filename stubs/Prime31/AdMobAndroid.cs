// Stand-in for the Prime31 AdMob plug-in: no ads are fetched; the banner's visibility changes and refreshes are
// reported to the host.
using UnityEngine;

public enum AdMobAndroidAd { phone_320x50 }
public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid {
	public static bool myCreated;
	public static bool myShown;

	public static void init(string publisherId) {
	}

	public static void createBanner(AdMobAndroidAd ad, AdMobAdPlacement placement) {
		myCreated = true;
		myShown = false;
		Host.report("banner created");
	}

	public static void hideBanner(bool hide) {
		if (myCreated && myShown == hide) {
			myShown = !hide;
			Host.report(hide ? "banner hidden" : "banner shown");
		}
	}

	public static void refreshAd() { Host.report("banner refreshed"); }
}
