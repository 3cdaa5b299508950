/*
 * What an app implements for in-app purchases: a finish callback, an SKU validity check and an
 * Android key.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;


namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);

        string AndroidPublicKey { get; }
    }
}
