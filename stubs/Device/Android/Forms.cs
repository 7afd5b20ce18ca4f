// Stands in for Xamarin.Forms.Forms of the Xamarin.Forms Android platform: Init makes Xamarin.Forms
// run on the phone, here the text screen (Device.PlatformServices, the device's screen and idiom,
// the system styles in DependencyService).
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(FormsAppCompatActivity activity, Bundle bundle)
        {
            var screen = Phone.Screen.Current ?? throw new System.InvalidOperationException("Forms.Init necesita la pantalla (Phone.Screen) en marcha.");
            screen.InitPlatform();
        }
    }
}
