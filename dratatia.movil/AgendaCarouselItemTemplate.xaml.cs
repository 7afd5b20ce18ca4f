/*
 * Forwards taps and clicks on a list of daily appointments to the AgendaViewModel taken from the
 * parent's BindingContext, so the parent must be bound to that view model type or the cast throws.
 * Tapping an item asks the view model to hide or show it. The two buttons set the delivery type of
 * the selected appointment and run SubsecuenteCommand, but only if it is attended. The two radio
 * buttons record a new state and run MarcacionCommand.
 */
using dratatia.movil.Models;
using dratatia.movil.ViewModels.Agenda;
using Plugin.InputKit.Shared.Controls;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgendaCarouselItemTemplate : ContentView
    {   
        public AgendaCarouselItemTemplate()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// Items of any other type are ignored.
        /// </summary>
        private void ListViewCitas_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is ConsultorioCitasDiariaModel consultorioCitas)
            {
                ((AgendaViewModel)this.Parent.BindingContext).HideOrShowCita(consultorioCitas);
            }
        }

        private void SubsecuenteBtn_Clicked(object sender, EventArgs e)
        {
            // Each button and radio handler works on listViewCitas.SelectedItem and does nothing
            // when no appointment is selected.
            ConsultorioCitasDiariaModel consultorioCitas = listViewCitas.SelectedItem as ConsultorioCitasDiariaModel;
            if (consultorioCitas != null)
            {
                // Estado is uppercased before the check, so "Asistida" passes. That is the text
                // that EnumEstadosMarcacion.Asistida.ToString() gives, so an appointment marked
                // attended with the radio button can then be delivered. A null or empty state is
                // skipped.
                if (!string.IsNullOrEmpty(consultorioCitas.Estado) && consultorioCitas.Estado.ToUpper().Equals("ASISTIDA"))
                {
                    consultorioCitas.enumCitaTipoEntrega = EnumCitatipoEntrega.Subsecuente;
                    ((AgendaViewModel)this.Parent.BindingContext).SubsecuenteCommand.Execute(consultorioCitas);
                }
            }
        }

        private void InterconsultaBtn_Clicked(object sender, EventArgs e)
        {
            ConsultorioCitasDiariaModel consultorioCitas = listViewCitas.SelectedItem as ConsultorioCitasDiariaModel;
            if (consultorioCitas != null)
            {
                if (!string.IsNullOrEmpty(consultorioCitas.Estado) && consultorioCitas.Estado.ToUpper().Equals("ASISTIDA"))
                {
                    // Same command as the subsequent button; only enumCitaTipoEntrega tells the
                    // two apart.
                    consultorioCitas.enumCitaTipoEntrega = EnumCitatipoEntrega.Interconsulta;
                    ((AgendaViewModel)this.Parent.BindingContext).SubsecuenteCommand.Execute(consultorioCitas);
                }
            }
        }

        private void rdbAsistida_Clicked(object sender, EventArgs e)
        {
            ConsultorioCitasDiariaModel consultorioCitas = listViewCitas.SelectedItem as ConsultorioCitasDiariaModel;
            if (consultorioCitas != null)
            {
                // Acts only when the radio button is checked.
                if ((sender as Plugin.InputKit.Shared.Controls.RadioButton).IsChecked)
                {
                    // The old state is saved before it is overwritten, so the command gets both
                    // values.
                    consultorioCitas.EstadoAnterior = consultorioCitas.Estado;
                    consultorioCitas.Estado = EnumEstadosMarcacion.Asistida.ToString();
                    ((AgendaViewModel)this.Parent.BindingContext).MarcacionCommand.Execute(consultorioCitas);
                }
            }
        }

        private void rdbNoAsistida_Clicked(object sender, EventArgs e)
        {
            ConsultorioCitasDiariaModel consultorioCitas = listViewCitas.SelectedItem as ConsultorioCitasDiariaModel;
            if(consultorioCitas != null)
            {
                if ((sender as Plugin.InputKit.Shared.Controls.RadioButton).IsChecked)
                {
                    consultorioCitas.EstadoAnterior = consultorioCitas.Estado;
                    consultorioCitas.Estado = EnumEstadosMarcacion.NoAsistida.ToString();
                    ((AgendaViewModel)this.Parent.BindingContext).MarcacionCommand.Execute(consultorioCitas);
                }
            }            
        }
    }
}
