using UnityEngine;
using GoogleMobileAds.Android;
using GoogleMobileAds.Api;

/// <summary>
/// Initialises the ad SDK with the app id and keeps one interstitial loaded for AdsManager_CS.
/// </summary>
public class GoogleAds_CS : MonoBehaviour
{
    private static GoogleAds_CS _instance;
    public static GoogleAds_CS Instance { get { return _instance; } }

    [SerializeField] private string _appId;
    [SerializeField] private string _interstitialId;
    private InterstitialAd _interstitial;

    void Awake()
    {
        _instance = this;
        MobileAdsClient.Instance.Initialize(_appId);
        RequestInterstitial();
    }

    private void RequestInterstitial()
    {
        _interstitial = new InterstitialAd(_interstitialId);
        _interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial()
    {
        if (_interstitial.IsLoaded())
        {
            _interstitial.Show();
        }
        // A shown interstitial is used up, so the next one is loaded at once.
        RequestInterstitial();
    }
}
