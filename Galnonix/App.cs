using Xamarin.Forms;

namespace Galnonix
{
    public class App : Application
    {
        // Screen size in Xamarin.Forms units, set by the platform before the App is created.
        public static int ScreenWidthXf, ScreenHeightXf;

        public App()
        {
            MainPage = new MainPage();
        }
    }
}
