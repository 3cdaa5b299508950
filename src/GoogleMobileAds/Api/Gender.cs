/*
 * Enumerates gender values, with Unknown as zero and so the default value.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;


namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        Male,
        Female,
    }
}
