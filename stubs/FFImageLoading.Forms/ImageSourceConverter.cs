// Stand-in for FFImageLoading.Forms' ImageSourceConverter (not served here): turns
// "resource://<name>" into the embedded resource <name> of the app's assembly, an http(s) address
// into a URI source and anything else into a file source.
using System;
using System.Reflection;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class ImageSourceConverter : TypeConverter
    {
        const string ResourceScheme = "resource://";

        public override object ConvertFromInvariantString(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;
            if (value.StartsWith(ResourceScheme, StringComparison.OrdinalIgnoreCase))
            {
                var recurso = value.Substring(ResourceScheme.Length);
                var ensamblado = Application.Current?.GetType().GetTypeInfo().Assembly;
                return ensamblado != null ? ImageSource.FromResource(recurso, ensamblado) : ImageSource.FromResource(recurso);
            }
            if (Uri.TryCreate(value, UriKind.Absolute, out var uri) && (uri.Scheme == "http" || uri.Scheme == "https"))
                return ImageSource.FromUri(uri);
            return ImageSource.FromFile(value);
        }
    }
}
