// Stand-in for Google Mobile Ads' InterstitialAd: only declared as a field type; ads never load.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
    }
}
