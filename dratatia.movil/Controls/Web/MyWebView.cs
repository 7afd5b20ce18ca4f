using Xamarin.Forms;

namespace dratatia.movil.Controls.Web
{
    /// <summary>
    /// WebView que carga la dirección de su propiedad enlazable Url
    /// </summary>
    public class MyWebView : WebView
    {
        /// <summary>
        /// Propiedad enlazable de la dirección a cargar
        /// </summary>
        public static readonly BindableProperty UrlProperty = BindableProperty.Create(
            nameof(Url), typeof(string), typeof(MyWebView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((MyWebView)bindable).Source = (string)newValue);

        /// <summary>
        /// Getter y Setter de la dirección a cargar
        /// </summary>
        public string Url
        {
            get => (string)GetValue(UrlProperty);
            set => SetValue(UrlProperty, value);
        }
    }
}
