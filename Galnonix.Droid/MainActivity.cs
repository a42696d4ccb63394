/*
 * Android launcher activity: starts Xamarin.Forms, records the screen size in Forms units in App's
 * static fields, then creates and loads App, so those sizes are set before App's constructor runs.
 */
using Android.App;
using Android.OS;

namespace Galnonix.Droid
{
    [Activity(Label = "Galnonix", Theme = "@style/Theme.MaterialComponents.NoActionBar", MainLauncher = true)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Xamarin.Forms.Forms.Init(this, savedInstanceState);

            // Pixels to Xamarin.Forms units
            App.ScreenWidthXf = (int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density);
            // The cast truncates: 1920 px at density 3 gives 640.
            App.ScreenHeightXf = (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density);

            LoadApplication(new App());
        }
    }
}
