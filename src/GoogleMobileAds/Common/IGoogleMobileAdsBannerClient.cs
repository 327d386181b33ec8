namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /* Defines the interface to enable banner functionality in the plugin. */
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Size and position are set only at creation; no member here changes them later.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
