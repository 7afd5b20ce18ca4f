// Stand-in for Syncfusion (not served here): the app's files import the namespace
// Syncfusion.Schedule.XForms but use none of its types, so the namespace only has to exist.
namespace Syncfusion.Schedule.XForms
{
    internal static class NamespaceMarker
    {
    }
}
