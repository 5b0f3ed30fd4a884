// Stand-in for the Google Mobile Ads and StartApp SDK objects, which cannot be had here:
// it answers the game's messages with a printed line and shows no ad.
using UnityEngine;

public class InterstitialAds : MonoBehaviour {
	public void ShowInterstitial() => print("ad: " + gameObject.name + " interstitial asked for");
	public void ShowInterstitialAd() => ShowInterstitial();
}
