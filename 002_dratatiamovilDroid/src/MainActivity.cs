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
        /// Option: --api URL, the server's root; the three web API settings point under it.
        /// </summary>
        public static void Main(string[] args)
        {
            var api = Array.IndexOf(args, "--api");
            if (api >= 0 && api + 1 < args.Length)
            {
                var url = args[api + 1];
                AppSettings.BaseURL = url + "movilagenda2/api/";
                AppSettings.AuthenticationEndPoint = url + "WebApiSeguridad/api/";
                AppSettings.GeoSeguimiento = url + "WebApiGeo/api/";
                AppSettings.GoogleMapsURL = url + "maps/api/";
            }
            Phone.Screen.Run(new MainActivity());
        }
    }
}
