/*
 * Internal callbacks for ad lifecycle events: loaded, failed with a message, opened, closing,
 * closed and leaving the app.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;


namespace GoogleMobileAds.Common
{
    internal interface IAdListener
    {
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
