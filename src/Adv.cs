using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Shows the interstitial loaded before and loads the next one, between games on levels 1-4.
/// </summary>
public class Adv : MonoBehaviour {
	public string adUnitId = "";
	private InterstitialAd interstitial;

	public void requestNewInterstitial() {
		if(interstitial != null) {
			if(interstitial.IsLoaded()) interstitial.Show();
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(adUnitId);
		interstitial.LoadAd(new AdRequest());
	}
}
