/*
 * Internal contract for a banner client: create a view from an ad unit, size and position, then
 * load a request, show, hide or destroy it.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;


namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId, AdSize adSize,
                AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
