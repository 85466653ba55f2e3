/*
 * Wraps the AdMobAndroid plugin in static helpers for banners and interstitials. Start calls
 * OnStart first and then initialises the plugin with the publisher ID constant.
 */
using UnityEngine;

public class CAdMobManager: CSuperstarGameManager{

	public const string ADMOB_PUBLISHER_ID="YOUR_ADMOB_PUBLISHER_ID";
	
	void Start(){
        OnStart();
		InitAdMob(ADMOB_PUBLISHER_ID);
	}
	
	private void InitAdMob(string a_AdMobPublisherId){
		AdMobAndroid.init(a_AdMobPublisherId);
	}
	
	public static void SetTestDevices(){
		string[] testDeviceIds = new string[] { "TEST_DEVICE_ID_1", "TEST_DEVICE_ID_2", "TEST_DEVICE_ID_3" };
		AdMobAndroid.setTestDevices( testDeviceIds );
	}
	
	public static void CreateBanner(AdMobAndroidAd type, AdMobAdPlacement placement){
		AdMobAndroid.createBanner( type, placement );	
	}
	
	public static void DestroyBanner(){
		// Only this wrapper checks the Android platform first; the other wrappers call the plugin
		// directly.
		if(LORROTEC.CPlatform.GetAndroidPlatform())
		{
			AdMobAndroid.destroyBanner();
		}
	}
	
	public static void RefreshAd(){
		AdMobAndroid.refreshAd();
	}
	
	public static void RequestInterstital(){
		bool isReady = AdMobAndroid.isInterstitalReady();
		LORROTEC.CLog.Add( "is interstitial ready? " + isReady );
		if(isReady)
		{
			AdMobAndroid.requestInterstital(ADMOB_PUBLISHER_ID);
		}			
	}

	public static void DisplayInterstital(){
		AdMobAndroid.displayInterstital();
    }
    
    public static void ShowBanner(bool a_hide)
    {
		// The flag is negated, so passing true calls hideBanner(false).
		AdMobAndroid.hideBanner(!a_hide);
	}	
}
