// Stand-in for the ads plugin's banner size, which cannot be had here: the game shows no banner.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }
}
