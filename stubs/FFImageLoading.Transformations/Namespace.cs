// Stand-in for the FFImageLoading.Transformations library (not served here): the app's files
// import the namespace FFImageLoading.Transformations but use none of its transformations, so the
// namespace only has to exist.
namespace FFImageLoading.Transformations
{
    internal static class NamespaceMarker
    {
    }
}
