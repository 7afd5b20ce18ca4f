/*
 * Code-behind for a page that lists daily appointments. It responds to taps, buttons and radio
 * buttons by reading the list's selected item, changing its fields and passing it to a method or
 * command on the CitaViewModel, which must be the page's BindingContext. Both follow-up buttons
 * share SubsecuenteCommand and differ only in the delivery type set first. Both radio buttons
 * share MarcacionCommand after saving the previous state.
 */
using dratatia.movil.Models;
using dratatia.movil.ViewModels.Cita;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Cita
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CitaPage : ContentPage
    {
        public CitaPage()
        {
            InitializeComponent();
        }

        private void ListViewCitas_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Tapped items of any other type are ignored, and the cast of BindingContext throws if
            // the context is not a CitaViewModel.
            if (e.Item is ConsultorioCitasDiariaModel cita)
            {
                ((CitaViewModel)BindingContext).HideOrShowCita(cita);
            }
        }

        private void SubsecuenteBtn_Clicked(object sender, EventArgs e)
        {
            var cita = listViewCitas.SelectedItem as ConsultorioCitasDiariaModel;

            // Only a selected appointment whose Estado upper-cases to "ASISTIDA" goes on. For
            // example, "Asistida", as set by rdbAsistida_Clicked, passes, while a null or empty
            // Estado stops here.
            if (cita != null 
                && !string.IsNullOrEmpty(cita.Estado) 
                && cita.Estado.ToUpper().Equals("ASISTIDA"))
            {
                // This is set before Execute so the shared command receives the requested
                // follow-up kind on the item itself.
                cita.enumCitaTipoEntrega = EnumCitatipoEntrega.Subsecuente;
                ((CitaViewModel)BindingContext).SubsecuenteCommand.Execute(cita);
            }
        }

        private void InterconsultaBtn_Clicked(object sender, EventArgs e)
        {
            var cita = listViewCitas.SelectedItem as ConsultorioCitasDiariaModel;
            if (cita != null 
                && !string.IsNullOrEmpty(cita.Estado) 
                && cita.Estado.ToUpper().Equals("ASISTIDA"))
            {
                cita.enumCitaTipoEntrega = EnumCitatipoEntrega.Interconsulta;
                ((CitaViewModel)BindingContext).SubsecuenteCommand.Execute(cita);
            }
        }

        private void rdbAsistida_Clicked(object sender, EventArgs e)
        {
            var cita = listViewCitas.SelectedItem as ConsultorioCitasDiariaModel;

            // A click that leaves the radio button unchecked does nothing.
            if (cita != null && (sender as Plugin.InputKit.Shared.Controls.RadioButton).IsChecked)
            {
                // The old Estado is saved before it is overwritten, so the command still has the
                // previous state.
                cita.EstadoAnterior = cita.Estado;
                cita.Estado = EnumEstadosMarcacion.Asistida.ToString();
                ((CitaViewModel)BindingContext).MarcacionCommand.Execute(cita);
            }
        }

        private void rdbNoAsistida_Clicked(object sender, EventArgs e)
        {
            var cita = listViewCitas.SelectedItem as ConsultorioCitasDiariaModel;

            if (cita != null && (sender as Plugin.InputKit.Shared.Controls.RadioButton).IsChecked)
            {
                cita.EstadoAnterior = cita.Estado;
                // This mirrors the Asistida handler. Estado becomes the enum member's name, so it
                // no longer passes the follow-up buttons' "ASISTIDA" check.
                cita.Estado = EnumEstadosMarcacion.NoAsistida.ToString();
                ((CitaViewModel)BindingContext).MarcacionCommand.Execute(cita);
            }
        }
    }
}
