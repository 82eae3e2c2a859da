/*
 * Shows an interstitial on every third launch, counting launches in PlayerPrefs, then shows
 * another at the first touch after each five-minute timer and restarts that timer.
 */
using UnityEngine;

public class AdsManager_CS : MonoBehaviour {

    private bool _needShow;
    private int _starts;

	// Use this for initialization
	void Start () 
    {
        _starts = PlayerPrefs.GetInt("Starts");
        // A missing key reads as 0, so launches 1, 4, 7 and so on show an ad.
        if ((_starts % 3) == 0) GoogleAds_CS.Instance.ShowInterstitial();
        _starts++;
        PlayerPrefs.SetInt("Starts", _starts);
        Invoke("SetToShowInterstitial", 5*60);
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if ((Input.touchCount > 0) && _needShow)
        {
            _needShow = false;
            GoogleAds_CS.Instance.ShowInterstitial();
            Invoke("SetToShowInterstitial", 5 * 60);
        }
	}
	
    void SetToShowInterstitial()
    {
        _needShow = true;
    }
}
