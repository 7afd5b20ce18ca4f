// Stands in for Android.Runtime.ResourceIdManager of Xamarin.Android, which renumbers the
// libraries' Android resource ids in the app's Resource class. The text screen has no Android
// resources, so there is nothing to renumber.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
