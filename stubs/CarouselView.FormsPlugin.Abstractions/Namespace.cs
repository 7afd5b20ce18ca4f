// Stand-in for the CarouselView.FormsPlugin library (not served here): the app's files import the
// namespace CarouselView.FormsPlugin.Abstractions but use Xamarin.Forms' own CarouselView, so the
// namespace only has to exist.
namespace CarouselView.FormsPlugin.Abstractions
{
    internal static class NamespaceMarker
    {
    }
}
