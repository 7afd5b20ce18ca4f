// Stand-in for Syncfusion (not served here): the app's files import the namespaces
// Syncfusion.SfListView.XForms and Syncfusion.DataSource.Extensions but use none of their types,
// so the namespaces only have to exist.
namespace Syncfusion.SfListView.XForms
{
    internal static class NamespaceMarker
    {
    }
}

namespace Syncfusion.DataSource.Extensions
{
    internal static class NamespaceMarker
    {
    }
}
