// The Android head's start. On a phone, Android creates MainActivity and calls OnCreate; here Main
// hands it to the phone's stand-in, the text screen (stubs/Device), which does the same.
using System;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace dratatia.movil.Droid
{
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LongRunningTaskService.Suscribir();
            LoadApplication(new App());
        }

        /// <summary>
        /// Option: --api URL, the server's root; the web API settings fall back to addresses under it,
        /// so signing out (AppSettings.RemoveData) leaves the app pointing at it.
        /// </summary>
        public static void Main(string[] args)
        {
            var opcionApi = Array.IndexOf(args, "--api");
            if (opcionApi >= 0 && opcionApi + 1 < args.Length)
            {
                var url = args[opcionApi + 1];
                AppSettings.DefaultBaseURL = url + "movilagenda2/api/";
                AppSettings.DefaultAuthenticationEndPoint = url + "WebApiSeguridad/api/";
                AppSettings.DefaultGeoSeguimiento = url + "WebApiGeo/api/";
                AppSettings.DefaultGoogleMapsURL = url + "maps/api/";
            }
            Phone.Screen.Run(new MainActivity());
        }
    }
}
