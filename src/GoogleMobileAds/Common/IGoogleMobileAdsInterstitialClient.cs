/*
 * Internal contract for an interstitial client: create one for an ad unit, load a request, ask
 * whether it is loaded, show or destroy it, and pass a purchase listener with an Android key.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;


namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();

        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
    }
}
