using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Sits on the Admob object. stats requests an interstitial when a level starts, ends or fails,
/// and shows it when a menu opens.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour {
	InterstitialAd interstitial;

	public void RequestInterstitial () {
		interstitial = new InterstitialAd ();
		interstitial.LoadAd ();
	}

	// Shows the interstitial only once it has loaded.
	public void ShowInterstitial () {
		if (interstitial != null && interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}
}
