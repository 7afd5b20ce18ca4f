/*
 * Loads a notifications web page into the page's WebView, appending the stored
 * user-company-application-role id to the address; this happens once, when the page is
 * constructed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationPage : ContentPage
    {
        public NotificationPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that webViewNotificaciones exists before its
            // Source is set.
            CargarUrl();
        }

        private void CargarUrl()
        {
            try
            {
                string url = string.Format("https://portal.example/InfoCovid/Importacion/Notificaciones?usuarioEmpresaAplicacionRolId="+AppSettings.UsuarioEmpresaAplicacionRolIdUnico);
                webViewNotificaciones.Source = url;
            }
            catch (Exception ex)
            {

            }
        }
    }
}
