/*
 * Shows an image inside a WebView by wrapping its address in an SVG object tag in generated HTML.
 * Each change to ImageSource runs the property-changed callback, which rebuilds the WebView's HTML
 * and sets its base URL from the platform's IBaseUrl service, so relative image paths resolve.
 */
using System;
using dratatia.movil.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Custom
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomImageView : ContentView
    {
        public string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        private static BindableProperty ImageSourceProperty =
            BindableProperty.Create("ImageSource", typeof(string), typeof(CustomImageView), "", BindingMode.TwoWay, null, ImageSourcePropertyChanged);

        private static void ImageSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var NewControl = (CustomImageView)bindable;
            // A null value stays null, and the string concatenation then leaves the data attribute
            // empty.
            var imageSource = newValue?.ToString();
            var webView = NewControl.webImage;

            IniciarImagen(imageSource, webView);
        }  

        public CustomImageView()
        {
            InitializeComponent();
        }

        private static void IniciarImagen(string imagen, WebView webView)
        {
            // Any failure, such as the service lookup failing, is swallowed, so the WebView keeps
            // its previous source.
            try
            {
                var source = new HtmlWebViewSource();
                source.BaseUrl = DependencyService.Get<IBaseUrl>().Get();
                source.Html = "<html><body><object type='image/svg+xml' data='" + imagen + "'></object></body></html>";
                webView.Source = source;
            }
            catch (Exception) { }
        }
    }
}
