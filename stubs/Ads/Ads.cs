// Stand-in for the ad plug-ins (not the plug-ins): they log what they are asked. No ad network.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void requestInterstitial() { Debug.Log("[Ads] interstitial requested"); }
	public void openInterstitial() { Debug.Log("[Ads] interstitial opened"); }
	public void destroyInterstitial() { Debug.Log("[Ads] interstitial destroyed"); }
}

public static class GoogleMobileAd
{
	public static string InterstisialUnitId { get { return ""; } }
	public static bool IsInterstitialReady { get { return false; } }
	public static void ShowInterstitialAd() { Debug.Log("[Ads] show interstitial"); }
}

public static class UM_AdManager
{
	public static void StartInterstitialAd() { Debug.Log("[Ads] start interstitial"); }
}
