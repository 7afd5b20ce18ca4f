// Stand-in for the FFImageLoading core library (not served here): the app's files import the
// namespaces FFImageLoading and FFImageLoading.Cache but use none of their types, so the
// namespaces only have to exist.
namespace FFImageLoading
{
    internal static class NamespaceMarker
    {
    }
}

namespace FFImageLoading.Cache
{
    internal static class NamespaceMarker
    {
    }
}
