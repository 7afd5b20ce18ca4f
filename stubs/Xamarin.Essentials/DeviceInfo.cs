// Stands in for Xamarin.Essentials.DeviceInfo on this machine: the phone is an Android 13 device.
namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;

        public static string VersionString => "13";
    }

    public readonly struct DevicePlatform
    {
        readonly string devicePlatform;

        DevicePlatform(string devicePlatform)
        {
            this.devicePlatform = devicePlatform;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public override string ToString() => devicePlatform ?? string.Empty;
    }
}
