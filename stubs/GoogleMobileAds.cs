// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Common, GoogleMobileAds.Api): no ad network is reached;
// an interstitial only logs that it was shown.
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        readonly string _adUnitId;
        bool _loaded;

        public InterstitialAd(string adUnitId) { _adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { _loaded = true; }
        public bool IsLoaded() { return _loaded; }

        public void Show()
        {
            Debug.Log("Interstitial shown: " + _adUnitId);
            _loaded = false;
        }
    }
}
