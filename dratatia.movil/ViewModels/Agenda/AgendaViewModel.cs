/*
 * Loads the logged-in doctor's schedule from the availability endpoint and exposes it as one page
 * per day for a swipeable calendar view. InitializeAsync and NavigationAsync both go through
 * NavigateToAgenda, which posts a date range and replaces Agenda and SpecialDatesRange with what
 * AgendaUtils builds from the reply. Selecting a date moves CurrentPageAgenda and Position to the
 * matching page. Marking attendance, expanding an appointment and refreshing a row all act on the
 * Citas list of CurrentPageAgenda, so that page must be set first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Base;
using Xamarin.Forms;
using XamForms.Controls;

namespace dratatia.movil.ViewModels.Agenda
{
    public class AgendaViewModel : ViewModelBase
    {
        #region "Properties"
        private int _selectedTabIndex;

        /// <summary>
        /// Evaluated on each read: the current moment minus one day, time of day included.
        /// </summary>
        public DateTime FechaMinima => DateTime.Now.AddDays(-1);

        private AgendaModel _currentPageAgenda = new AgendaModel();

        private int _position;

        /// <summary>
        /// The appointment expanded last by HideOrShowCita, so it can be collapsed when another one
        /// is opened.
        /// </summary>
        public ConsultorioCitasDiariaModel CitaAnterior;

        private List<SpecialDate> _specialDates;

        public AgendaModel CurrentPageAgenda
        {
            get => _currentPageAgenda;
            set
            {
                _currentPageAgenda = value;
                OnPropertyChanged(nameof(CurrentPageAgenda));
            }
        }

        public int Position
        {
            get => _position;
            set
            {
                _position = value;
                OnPropertyChanged(nameof(Position));
            }
        }

        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                _selectedTabIndex = value;
                OnPropertyChanged(nameof(SelectedTabIndex));
            }
        }

        public List<SpecialDate> SpecialDatesRange
        {
            get => _specialDates;
            set
            {
                _specialDates = value;
                OnPropertyChanged(nameof(SpecialDatesRange));
            }
        }

        private ObservableCollection<AgendaModel> _agenda = new ObservableCollection<AgendaModel>();
        public ObservableCollection<AgendaModel> Agenda
        {
            get => _agenda;
            set
            {
                _agenda = value;
                OnPropertyChanged(nameof(Agenda));
            }
        }

        #endregion

        #region "Constructor"

        public AgendaViewModel()
        {
        }

        #pragma warning disable CS1591
        /// <summary>
        /// Loads the range from GetPrimerDiaMesActual to GetUltimoDiaMesActual for the current
        /// date, then shows the first page. An authentication failure logs out; any other error
        /// shows a generic alert. IsBusy is cleared in every case.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                IsBusy = true;

                await NavigateToAgenda(ClsUtil.GetPrimerDiaMesActual(DateTime.Now),
                    ClsUtil.GetUltimoDiaMesActual(DateTime.Now));

                Position = 0;

                #pragma warning disable CS8601 // Possible null reference assignment.
                // FirstOrDefault gives null when the reply produced no days.
                CurrentPageAgenda = Agenda.FirstOrDefault();
                #pragma warning restore CS8601 // Possible null reference assignment.
            }
            catch (ServiceAuthenticationException)
            {
                await LogOut();
                return;
            }
            catch (Exception ex)
            {
                _ = ex;
                await dialogService.ShowAlertAsync("Ha ocurrido un error, intente nuevamente", "Error", "Ok");
                return;
            }
            finally
            {
                IsBusy = false;
            }
        } 
        #pragma warning disable CS1591
        #endregion

        #region "Metodos Rest"

        /// <summary>
        /// Built once per instance from AppSettings.BaseURL at construction time.
        /// </summary>
        protected readonly string urlDisponibilidad =
            string.Concat(AppSettings.BaseURL, "disponibilidad/disponibilidadAgenda");

        #endregion

        #region "Navegacion de fecha"

        /// <summary>
        /// Builds the request from the stored MedicoInfoModel and replaces both the day pages and
        /// the highlighted dates with what the reply yields.
        /// </summary>
        private async Task NavigateToAgenda(DateTime fechaInicio, DateTime fechaFin)
        {
            var medico = AppSettings.GetModelo<MedicoInfoModel>();

            // Starts from the default channel and switches to CanalMedico or CanalMedicoAgendador
            // only for those two role ids; any other role keeps AppSettings.Canal.
            int canal = AppSettings.Canal;
            if (AppSettings.RolId == AppSettings.RolMedico)
                canal = AppSettings.CanalMedico;
            else if (AppSettings.RolId == AppSettings.RolMedicoAgendadorReferencia)
                canal = AppSettings.CanalMedicoAgendador;

            var request = new AgendaRequestModel
            {
                establecimientoSaludId = medico.EstablecimientoSaludId,
                servicioId = medico.ServicioId,
                consultorioId = medico.ConsultorioId,
                fechaInicio = $"{fechaInicio.Year}-{fechaInicio.Month}-{fechaInicio.Day}",
                fechaFin = $"{fechaFin.Year}-{fechaFin.Month}-{fechaFin.Day}",
                filtroId = 0,
                valorFiltro = null,
                canalId = canal
            };

            var agendaResponse = await requestService.PostAsync<AgendaRequestModel, AgendaResponseModel>(urlDisponibilidad, request, AppSettings.Token);

            Agenda = AgendaUtils.GetAgenda(agendaResponse, false);

            SpecialDatesRange = AgendaUtils.GetSpecialDateList(agendaResponse);
        }
        #endregion

        #region "Commands"

        /// <summary>
        /// Comando para seleccionar una fecha del calendario
        /// </summary>
        public ICommand SelectDateCommand => new Command<object>(SelectDate);

        /// <summary>
        /// Comando para navegar al detalle de una cita
        /// </summary>
        public ICommand CitaSelectCommand => new Command<ConsultorioCitasDiariaModel>(NavigateToDetalleCita);

        /// <summary>
        /// Comando para navegar a la siguiente fecha del calendario
        /// </summary>
        public ICommand RightNavigationCommand => new Command<object>(NavigationAsync);

        /// <summary>
        /// Comando para navegar a la fecha anterior del calendario
        /// </summary>
        public ICommand LeftNavigationCommand => new Command<object>(NavigationAsync);

        /// <summary>
        /// Comando para navegar a la vista de subsecuentes
        /// </summary>
        public ICommand SubsecuenteCommand => new Command<object>(NavigateToSubsecuenteAsync);

        /// <summary>
        /// Seleccionar Marcación
        /// </summary>
        public ICommand MarcacionCommand => new Command<object>(SelectMarcacionAsync);

        #pragma warning disable CS1591
        /// <summary>
        /// Shows the page whose Fecha equals the date part of the chosen value and resets the tab
        /// to the first one. If no page matches, CurrentPageAgenda becomes null and Position
        /// becomes -1.
        /// </summary>
        protected async void SelectDate(object fechaSeleccionada)
        {
            try
            {
                IsBusy = true;
                var fecha = Convert.ToDateTime(fechaSeleccionada).Date;
                if (fechaSeleccionada != null)
                {
                    SelectedTabIndex = 0;
                    CurrentPageAgenda = Agenda.FirstOrDefault(x => x.Fecha == fecha);
                    Position = Agenda.IndexOf(CurrentPageAgenda);
                }
            }

            catch (Exception ex)
            {
                _ = ex;
                await dialogService.ShowAlertAsync("Ha ocurrido un error, intente nuevamente", "Error", "Ok");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void NavigateToDetalleCita(ConsultorioCitasDiariaModel cita)
        {
            if (cita != null)
            {
                await navigationService.NavigateToAsync<ViewModels.Cita.CitaDetailViewModel>(cita);
            }
            await Task.FromResult(true);
        }

        /// <summary>
        /// Shared by the left and right commands; the command parameter carries the new start date.
        /// The range ends at the date ClsUtil.GetUltimoDiaMesActual gives for that start. A
        /// parameter that does not parse as a date leaves the agenda unchanged.
        /// </summary>
        private async void NavigationAsync(object navigationObj)
        {
            try
            {
                IsBusy = true;
                if (DateTime.TryParse(navigationObj.ToString(), out DateTime fecha))
                {
                    await NavigateToAgenda(fecha, ClsUtil.GetUltimoDiaMesActual(fecha));
                }
            }
            catch (ServiceAuthenticationException)
            {
                await LogOut();
                return;
            }
            catch (Exception ex)
            {
                _ = ex;
                await dialogService.ShowAlertAsync("Ha ocurrido un error, intente nuevamente", "Error", "Ok");
                return;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void NavigateToSubsecuenteAsync(object navigationObj)
        {
            try
            {
                await navigationService.NavigateToAsync<SubsecuenteViewModel>(navigationObj);
            }

            catch (Exception)
            {
                await dialogService.ShowAlertAsync("Ha ocurrido un error, intente nuevamente", "Error", "Ok");
            }
        }
        /// <summary>
        /// Sends an attendance mark for the appointment in the parameter, using the state already
        /// stored in its Estado. IsEnabled stays false until the call ends, which blocks repeat
        /// taps.
        /// </summary>
        private async void SelectMarcacionAsync(object navigationObj)
        {
            try
            {
                var cita = navigationObj as ConsultorioCitasDiariaModel;
                var url = AppSettings.BaseURL + "medico/marcarcita";
                IsBusy = true;
                IsEnabled = false;
                var comentario = "comentario";
                // Estado must parse as an EnumEstadosMarcacion name; if it does not, nothing is
                // sent and the appointment is left as it is.
                if (Enum.TryParse(cita.Estado, out EnumEstadosMarcacion estadoMarcacion))
                {
                    var marcarCitaRequest = new MarcacionCitaModel
                    {
                        establecimientoSaludId = cita.EstablecimientoSaludId,
                        citaId = cita.IdCitaPaciente,
                        estadoMarcacionId = estadoMarcacion == EnumEstadosMarcacion.Asistida ? (int)EnumEstadosMarcacion.Asistida : (int)EnumEstadosMarcacion.NoAsistida,
                        aplicacionRolId = 41,
                        rolId =
                            49,
                        horarioAtencionTipoId = cita.HorarioAtencionTipoId,
                        comentario = estadoMarcacion == EnumEstadosMarcacion.Asistida ? string.Empty : comentario,
                        usuarioId = AppSettings.UsuarioId
                    };
                    var marcacion = await requestService.PostAsync<MarcacionCitaModel>(url, marcarCitaRequest,
                        AppSettings.Token);
                    if (marcacion != null && !string.IsNullOrEmpty(marcacion.mensaje))
                    {
                        await dialogService.ShowAlertAsync( marcacion.mensaje, "Información", "Ok");
                    }
                    // If the server confirms the mark, Estado takes the enum's description.
                    // Otherwise it goes back to EstadoAnterior. Either way the row is reinserted
                    // so the list redraws it.
                    if (marcacion != null && marcacion.esMarcada)
                    {
                        cita.Estado = EnumUtil.GetEnumDescripcion(estadoMarcacion);
                    }
                    else
                    {
                        cita.Estado = cita.EstadoAnterior;
                    }

                    UpdateCita(cita);
                }
            }
            catch (Exception ex)
            {
                _ = ex;
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Ok");
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }

        #pragma warning restore CS1591
        #endregion

        #region "Cita"
        /// <summary>
        /// Keeps at most one appointment expanded. Tapping the expanded one again toggles it.
        /// Tapping another collapses the previous one and expands the new one.
        /// </summary>
        public void HideOrShowCita(ConsultorioCitasDiariaModel cita)
        {
            if (CitaAnterior == cita)
            {
                cita.IsVisible = !cita.IsVisible;
                UpdateCita(cita);
            }
            else
            {
                if (CitaAnterior != null)
                {
                    CitaAnterior.IsVisible = false;
                    UpdateCita(CitaAnterior);
                }

                cita.IsVisible = true;
                UpdateCita(cita);
            }

            CitaAnterior = cita;
        }

        /// <summary>
        /// Removes the appointment from the current page and inserts it at the same index, so a
        /// bound list treats the item as changed. If it is not on the current page, Remove returns
        /// false and nothing is inserted.
        /// </summary>
        public void UpdateCita(ConsultorioCitasDiariaModel cita)
        {
            var index = CurrentPageAgenda.Citas.IndexOf(cita);
            if (CurrentPageAgenda.Citas.Remove(cita))
            {
                CurrentPageAgenda.Citas.Insert(index, cita);
            }
        }
        #endregion
    }
}
