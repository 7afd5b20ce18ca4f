// Stand-in for the Acr.UserDialogs library (not served here): the app's files import the
// namespace Acr.UserDialogs but call none of its dialogs (they go through the app's own dialog
// service), so the namespace only has to exist.
namespace Acr.UserDialogs
{
    internal static class NamespaceMarker
    {
    }
}
