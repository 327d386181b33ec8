namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /* Listener protocol conformed to by Google Mobile Ad listeners. */
    internal interface IAdListener
    {
        void FireAdLoaded();

        /// <summary>
        /// Only the failure event carries data, as a message string.
        /// </summary>
        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
