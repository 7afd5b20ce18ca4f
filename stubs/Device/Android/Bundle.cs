// Stands in for Android.OS.Bundle of Xamarin.Android: the saved state handed to an activity's
// OnCreate. The text screen starts every run afresh, so it holds no values.
namespace Android.OS
{
    public sealed class Bundle
    {
    }
}
