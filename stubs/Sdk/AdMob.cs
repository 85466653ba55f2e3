// Stand-in for the AdMob Android plug-in (Prime31-style AdMobAndroid with the project's
// AdMobAndroidAd / AdMobAdPlacement enums), which only runs on a device. Off the device it is
// inert: nothing is shown and no interstitial is ever ready. Only what CAdMobManager and
// CGameUIManager call.

/// <summary>The kind of ad CGameUIManager asks CAdMobManager.CreateBanner for.</summary>
public enum AdMobAndroidAd
{
	Ad_Preload,
	Ad_Interstitial,
}

/// <summary>Where the ad goes.</summary>
public enum AdMobAdPlacement
{
	Banner_MainMenu,
	InterStitial_Preload,
}

public static class AdMobAndroid
{
	public static void init(string publisherId) { }

	public static void setTestDevices(string[] testDevices) { }

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { }

	public static void destroyBanner() { }

	public static void refreshAd() { }

	/// <summary>Always false: no ad is ever loaded here.</summary>
	public static bool isInterstitalReady() { return false; }

	public static void requestInterstital(string publisherId) { }

	public static void displayInterstital() { }

	public static void hideBanner(bool shouldHide) { }
}
