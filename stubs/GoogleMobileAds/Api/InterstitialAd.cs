// Stand-in for the ads plugin's interstitial, which cannot be had here; the ad network is not
// rebuilt: nothing is fetched, LoadAd marks the ad loaded and Show only says so.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Debug.Log("interstitial shown");
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
