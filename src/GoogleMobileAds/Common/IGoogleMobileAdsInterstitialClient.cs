namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /* Defines the interface to enable interstitial ad functionality in the plugin. */
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Lets callers check that an ad has loaded before calling ShowInterstitial.
        /// </summary>
        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
