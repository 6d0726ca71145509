/*
 * Keeps one bottom banner ad: init creates it, showAds and hideAds switch its visibility through a
 * shared static flag, and process, when called each frame, counts down and asks for a new ad every
 * 30 seconds.
 */
using UnityEngine;
using System.Security.Cryptography;

public class AdvertisementManager : MonoBehaviour{
	
	private static float REFRESH_DURATION=30;
	static float refreshDuration;
	static bool myShowingAdsFlag;
	public void init(){
		AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
		AdMobAndroid.createBanner(AdMobAndroidAd.phone_320x50, AdMobAdPlacement.BottomCenter);
		refreshDuration=REFRESH_DURATION;
	}
	public static void showAds(){
		if(myShowingAdsFlag){
			return;
		}
		AdMobAndroid.hideBanner(false);
		myShowingAdsFlag=true;
	}
	public static void hideAds(){
		AdMobAndroid.hideBanner(true);
		myShowingAdsFlag=false;
	}
	public static void process(){
		refreshDuration-=Time.deltaTime;
		if(refreshDuration<=0){
			AdMobAndroid.refreshAd();
			refreshDuration=REFRESH_DURATION;
		}
	} 
}
