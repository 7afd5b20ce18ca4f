/*
 * Represents one selectable entry built on NucleoResponse; its command copies the entry's person,
 * patient and establishment into AppSettings, shows an alert naming the person, and then
 * navigates. The navigation target and the stored patient name depend on whether the entry is the
 * user or another group member.
 */
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Dialog;
using dratatia.movil.Services.Navigation;
using dratatia.movil.ViewModels.Base;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using dratatia.movil.ViewModels.Agenda;

namespace dratatia.movil.ViewModels.Navigation
{
    public class NucleoItemViewModel : NucleoResponse
    {

        protected readonly INavigationService navigationService;
        protected readonly IDialogService dialogService;
        /// <summary>
        /// Both services are resolved from Locator at construction, so they must be registered
        /// before any item is created.
        /// </summary>
        public NucleoItemViewModel()
        {
            navigationService = Locator.Instance.Resolve<INavigationService>();
            dialogService = Locator.Instance.Resolve<IDialogService>();
        }

        /// <summary>
        /// Each read of this property builds a new AsyncCommand.
        /// </summary>
        public ICommand SeleccionarNucleoCommand => new AsyncCommand(SeleccionarNucleoAsync);

        async Task SeleccionarNucleoAsync()
        {
            AppSettings.PersonaId = this.PersonaId;
            AppSettings.PacienteId = this.PacienteId;
            AppSettings.EstablecimientoId = this.EstablecimientoId;
            AppSettings.Establecimiento = this.NombreEstablecimiento;
            // Cleared on every selection, whichever branch follows.
            AppSettings.EsReAgendamiento = false;

            // When PersonaId differs from PacienteId, the entry is treated as another member: the
            // name gets a " (NUCLEO)" suffix and navigation goes to AgendaUserViewModel instead of
            // MainViewModel.
            if (this.PersonaId != this.PacienteId)
            {
                AppSettings.Paciente = this.NombreCompleto + " (NUCLEO)";
                await dialogService.ShowAlertAsync("Has seleccionado a: " + this.NombreCompleto + ", puede agendar una cita desde la pantalla de agendamiento", "Agendamiento", "Aceptar");
                await navigationService.NavigateToAsync<AgendaUserViewModel>();
            }
            else
            {
                AppSettings.Paciente = this.NombreCompleto;
                await dialogService.ShowAlertAsync("Has seleccionado a: " + this.NombreCompleto, "Agendamiento", "Aceptar");
                await navigationService.NavigateToAsync<MainViewModel>();

            }

           

        }


    }
}
