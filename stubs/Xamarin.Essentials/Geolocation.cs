// Stands in for Xamarin.Essentials.Geolocation on this machine: the phone's GPS answers a fixed
// place in Quito, Ecuador (Plaza Grande). Geolocation.Place or the environment variable
// ESSENTIALS_LOCATION="latitude,longitude" moves it; Geolocation.IsEnabled = false or
// ESSENTIALS_GPS=off switches the GPS off, and then GetLocationAsync throws
// FeatureNotEnabledException as the phone does.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Geolocation
    {
        static Location place;
        static bool? isEnabled;

        /// <summary>The place the GPS answers; null goes back to ESSENTIALS_LOCATION or Quito.</summary>
        public static Location Place
        {
            get
            {
                if (place != null)
                    return place;
                var fromEnvironment = Environment.GetEnvironmentVariable("ESSENTIALS_LOCATION");
                if (!string.IsNullOrEmpty(fromEnvironment))
                {
                    var parts = fromEnvironment.Split(',');
                    return new Location(double.Parse(parts[0].Trim(), CultureInfo.InvariantCulture), double.Parse(parts[1].Trim(), CultureInfo.InvariantCulture));
                }
                return new Location(-0.2201, -78.5123);
            }
            set => place = value;
        }

        /// <summary>Whether the phone's location services are on (ESSENTIALS_GPS=off turns them off).</summary>
        public static bool IsEnabled
        {
            get => isEnabled ?? !string.Equals(Environment.GetEnvironmentVariable("ESSENTIALS_GPS"), "off", StringComparison.OrdinalIgnoreCase);
            set => isEnabled = value;
        }

        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            if (!IsEnabled)
                throw new FeatureNotEnabledException("Location services are not enabled on device.");
            var here = Place;
            return Task.FromResult(new Location(here.Latitude, here.Longitude));
        }
    }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy)
        {
            DesiredAccuracy = accuracy;
        }

        public GeolocationAccuracy DesiredAccuracy { get; set; }
    }

    public enum GeolocationAccuracy
    {
        Medium = 3,
        Best = 5
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
