/*
 * Lists the signed-in patient's assigned appointments for the coming month and lets the user pick
 * one to cancel or reschedule. The constructor starts the load and resets the reschedule flag.
 * SeleccionarCita decides whether the action buttons appear and records the chosen CitaId.
 * CancelarCita then uses that id after a confirmation dialog, while ReAgendarCita sets
 * AppSettings.EsReAgendamiento before it opens the booking screen.
 */
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Windows.Input;
using Xamarin.Forms;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.ViewModels.Navigation;
using dratatia.movil.Helpers;

namespace dratatia.movil.ViewModels.Agenda
{
    public class CitasVigentesUserViewModel : ViewModelBase
    {
        /// <summary>
        /// Id of the last selection that passed validation; 0 means nothing has been selected yet.
        /// </summary>
        public long CitaId { get; set; }

        protected readonly string urlCitaHistorial = string.Concat(AppSettings.BaseURL, "historial/vigentesPersona");
        private ObservableCollection<CitaHistorialResponse> _listaCitasDia;
        public ObservableCollection<CitaHistorialResponse> ListaCitasDia
        {
            get => _listaCitasDia;
            set
            {
                _listaCitasDia = value;
                OnPropertyChanged(nameof(ListaCitasDia));
            }
        }

        private bool _panelBotones;
        public bool PanelBotones
        {
            get => _panelBotones;
            set
            {
                _panelBotones = value;
                OnPropertyChanged(nameof(PanelBotones));
            }
        }

        private bool _lstListaCitasIsVisible;
        public bool LstListaCitasIsVisible
        {
            get => _lstListaCitasIsVisible;
            set
            {
                _lstListaCitasIsVisible = value;
                OnPropertyChanged(nameof(LstListaCitasIsVisible));
            }
        }

        private bool _lstLabelMensajeIsVisible;
        public bool LstLabelMensajeIsVisible
        {
            get => _lstLabelMensajeIsVisible;
            set
            {
                _lstLabelMensajeIsVisible = value;
                OnPropertyChanged(nameof(LstLabelMensajeIsVisible));
            }
        }

        private string _paciente;
        public string Paciente
        {
            get => _paciente;
            set
            {
                _paciente = value;
                OnPropertyChanged(nameof(Paciente));
            }
        }

        public ICommand SeleccionarCitaCommand => new Command<CitaHistorialResponse>(SeleccionarCita);
        public ICommand ReAgendarCitaCommand => new Command(ReAgendarCita);
        public ICommand CancelarCitaCommand => new Command(CancelarCita);

        /// <summary>
        /// The same "cita" path is called with DELETE to cancel.
        /// </summary>
        protected readonly string urlCancelarCita = string.Concat(AppSettings.BaseURL, "cita");

        /// <summary>
        /// ListarCitasVigentes returns at its first await. The defaults below are assigned after
        /// that, and the list flags change again only when the response brings assigned
        /// appointments.
        /// </summary>
        public CitasVigentesUserViewModel()
        {            
            ListaCitasDia = new ObservableCollection<CitaHistorialResponse>();
            ListarCitasVigentes();
            PanelBotones = false;
            LstListaCitasIsVisible = false;
            LstLabelMensajeIsVisible = true;
            // Cleared on every visit, so the flag is true only after the reschedule button on this
            // screen is pressed.
            AppSettings.EsReAgendamiento = false;
            Paciente = AppSettings.Persona;
        }

        /// <summary>
        /// Sets the reschedule flag before navigating so AgendaUserViewModel can read it from
        /// AppSettings.
        /// </summary>
        private async void ReAgendarCita()
        {
            try
            {                
                AppSettings.EsReAgendamiento = true;                
                await navigationService.NavigateToAsync<AgendaUserViewModel>();
            }
            catch (Exception ex)
            {
                _ = ex.Message;
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        private async void SeleccionarCita(CitaHistorialResponse citaHistorialResponse)
        {
            try
            {
                // Rejects a real appointment whose reason cannot be rescheduled and hides the
                // buttons. A null argument skips this check and then throws on CitaId, which the
                // catch turns into the generic alert with the buttons hidden.
                if (citaHistorialResponse?.CitaId > 0 && !citaHistorialResponse.EsMotivoValido)
                {
                    PanelBotones = false;
                    await dialogService.ShowAlertAsync(!string.IsNullOrEmpty(citaHistorialResponse.MensajeMotivoNoValido) ? citaHistorialResponse.MensajeMotivoNoValido : "No se puede reagendar esta cita", "Alerta", "Aceptar");
                    return;
                }
                    // A valid selection shows the buttons, keeps the id for CancelarCita, and
                    // stores the full response in AppSettings by its type.
                    PanelBotones = true;
                    CitaId = citaHistorialResponse.CitaId;
                    AppSettings.SetModelo(citaHistorialResponse);
            }
            catch (Exception ex)
            {
                _ = ex.Message;
                PanelBotones = false;
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        #region Métodos

        /// <summary>
        /// Requests appointments from now until one calendar month later and appends those in the
        /// assigned state to ListaCitasDia. When nothing matches, the message label stays visible.
        /// </summary>
        private async void ListarCitasVigentes()
        {
            try
            {
                var fechaActual = DateTime.Now;
                var fechaFinal = fechaActual.AddMonths(1);

                var fechaDesde = ConvertirFechaAString(fechaActual);
                var fechaHasta = ConvertirFechaAString(fechaFinal);

                IsBusy = true;
                IsEnabled = false;

                var request = new CitaHistorialRequest
                {
                    FechaDesde = fechaDesde,
                    FechaHasta = fechaHasta,
                    PacienteId = AppSettings.PacienteId,
                    PersonaId = AppSettings.PacienteId,
                    PersonaPacienteId = AppSettings.PacienteId,
                    ServicioId = 0,
                    CitaEstadoId = 0,
                    UsuarioId = AppSettings.UsuarioId
                };

                // Connectivity is checked before the request; when offline the method returns, and
                // finally still restores IsBusy and IsEnabled.
                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }
                
                var response = await requestService.PostAsync<CitaHistorialRequest, List<CitaHistorialResponse>>(urlCitaHistorial, request, AppSettings.Token);

                if (response.Count > 0)
                {
                    // Keeps only appointments whose state name equals
                    // EnumEstadoCitas.NombreAsignado.
                    response = response.Where(x => x.NombreCitaEstado == EnumEstadoCitas.NombreAsignado).ToList();

                    if (response.Count > 0)
                    {
                        LstListaCitasIsVisible = true;
                        LstLabelMensajeIsVisible = false;

                        foreach (var Cita in response)
                        {
                            ListaCitasDia.Add(Cita);
                        }
                    }
                }

                IsBusy = false;
                IsEnabled = true;

            }
            catch (ServiceAuthenticationException)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                _ = ex;
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                _ = ex;
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Does nothing until an appointment has been selected. After the user confirms, it checks
        /// connectivity, sends the DELETE, shows the server's message and returns to the main
        /// screen.
        /// </summary>
        private async void CancelarCita()
        {
            try
            {
                if (CitaId == 0)
                    return;

                var titulo = "Cancelación";
                var mensaje = "¿Desea cancelar la cita seleccionada?";
                var buttonSi = "Si";
                var buttonNo = "No";

                // DisplayAlert returns a Task<bool> that completes with the user's choice. If
                // there is no current application or main page, the result is null and nothing
                // happens.
                var responseAlerta = Application.Current?.MainPage?.DisplayAlert(titulo, mensaje, buttonSi, buttonNo);

                if (responseAlerta != null)
                {
                    if (await responseAlerta)
                    {
                        var request = new CancelarCitaRequest
                        {
                            CitaId = CitaId
                        };

                        if (!UtilCrossPlataform.VerificarConexion())
                        {
                            await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                            return;
                        }

                        var response = await requestService.DeleteAsync<CancelarCitaRequest, CancelarCitaResponse>(urlCancelarCita, request, AppSettings.Token);
                        await dialogService.ShowAlertAsync(response.Mensaje, "Cancelación", "Aceptar");
                        await navigationService.NavigateToAsync<MainViewModel>();
                    }
                }

            }
            catch (ServiceAuthenticationException) 
            {
                await LogOut();
            }
            catch (Exception ex)
            {
                _ = ex;
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Formats a date as year-month-day with a two-digit month and day; day 5 of month 11
        /// becomes "…-11-05". On an exception it starts the generic alert without awaiting it and
        /// returns an empty string.
        /// </summary>
        private string ConvertirFechaAString(DateTime fecha)
        {
            try
            {
                var dia = fecha.Day.ToString();
                var mes = fecha.Month.ToString();
                var anio = fecha.Year;

                dia = dia.Length == 2 ? dia : "0" + dia;
                mes = mes.Length == 2 ? mes : "0" + mes;

                return anio.ToString() + "-" + mes + "-" + dia;
            }
            catch (Exception)
            {
                _ = dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
                return string.Empty;
            }
        }

        #endregion
    }
}
