// Stand-in for the ad banner library's MyAdsBanner: an empty view of banner height, no ads.
using Xamarin.Forms;

namespace MyAds
{
    public class MyAdsBanner : ContentView
    {
        public MyAdsBanner()
        {
            HeightRequest = 50;
        }
    }
}
