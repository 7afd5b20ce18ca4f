/*
 * Loads a patient's triage report into the page's WebView, appending the stored patient id to the
 * report address once at construction.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportePage : ContentPage
    {
        public ReportePage()
        {
            InitializeComponent();
            CargarUrl();
        }

        private void CargarUrl()
        {
            // An exception while building or assigning the address is caught, and the WebView is
            // left without a source.
            try
            {
                string url = string.Format("https://reportes.portal.example:8085/Cliente/WfrmTriajesPaciente.aspx?pacienteId=" + AppSettings.PacienteId);
                webViewReportes.Source = url;              
            }
            catch (Exception ex)
            {

            }
        }
    }
}
