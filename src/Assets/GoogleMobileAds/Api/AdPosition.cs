/*
 * Names the two screen edges where a banner can be placed.
 */
namespace GoogleMobileAds.Api
{
    // AD Position
    public enum AdPosition
    {
        Top,
        Bottom
    };
}
