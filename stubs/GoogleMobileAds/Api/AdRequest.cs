// Stand-in for the ads plugin's request, which cannot be had here: it carries nothing, since no ad
// is fetched.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }
}
