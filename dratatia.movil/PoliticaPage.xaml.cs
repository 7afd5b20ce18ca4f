/*
 * Loads a fixed policy web page into the page's WebView once, when the page is constructed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PoliticaPage : ContentPage
    {
        public PoliticaPage()
        {
            InitializeComponent();
            CargarUrl();
        }

        private void CargarUrl()
        {
            try
            {
                string url = string.Format("https://www.portal.example/politicas/");
                // Assigning a string works through the WebView source's implicit conversion from a
                // URL string.
                webViewPolitica.Source = url;
            }
            catch (Exception ex)
            {

            }
        }
    }
}
