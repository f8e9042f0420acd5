// Stand-in of the Google Mobile Ads plugin: the two types IBannerClient.cs names. No ad service runs here.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
    }
}
