namespace GoogleMobileAds.Android {
    using GoogleMobileAds.Common;
    using UnityEngine;

    public class MobileAdsClient : IMobileAdsClient {

        // Accessor for the singleton MobileAdsClient.
        public static MobileAdsClient Instance {
            get { return instance; }
        }

        // Singleton MobileAdsClient instance.
        private static MobileAdsClient instance = new MobileAdsClient();

        // Make constructor private, forcing access to the singleton.
        private MobileAdsClient() {
        }

        /// <summary>
        /// Initializes the Google Mobile Ads SDK by providing your App ID.
        /// <para>
        /// You can find your App ID in the AdMob UI.
        /// </para>
        /// </summary>
        /// <param name="appId">Your AdMob App ID.</param>
        public void Initialize(string appId) {
            // MobileAds.initialize needs an Android Context, so the running Unity activity is read
            // from UnityPlayer's static currentActivity field.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaClass cls_MobileAds = new AndroidJavaClass("com.google.android.gms.ads.MobileAds");
            // Calls the Java static initialize(Context, String) with the activity and the given
            // app ID.
            cls_MobileAds.CallStatic("initialize", activity, appId);
        }
    }
} // namespace GoogleMobileAds.Android
