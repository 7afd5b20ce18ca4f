/*
 * Loads the logged-in doctor's appointments for a chosen period and lets the view expand cards,
 * search, open a detail page, go to a follow-up page and mark attendance. ConsultaCitas builds an
 * AgendaRequestModel from the stored MedicoInfoModel and the selected EnumFechas period, posts it,
 * and turns the answer into Citas through AgendaUtils.GetCitas. It runs from InitializeAsync, on
 * each change of FechaSeleccionada, from the index-change command, and from SearchAsync with a
 * filter. Card changes go through UpdateCita, and IsBusy and IsEnabled from ViewModelBase are set
 * around each server call.
 */
using dratatia.movil.ViewModels.Base;
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels.Cita
{
    public class CitaViewModel : ViewModelBase
    {
        /// <summary>
        /// Built once when the instance is created, so a later change to AppSettings.BaseURL does
        /// not reach this instance.
        /// </summary>
        protected readonly string urlDisponibilidad = AppSettings.BaseURL + "disponibilidad/disponibilidadAgenda";
        private ObservableCollection<ConsultorioCitasDiariaModel> _citas = new ObservableCollection<ConsultorioCitasDiariaModel>();
        /// <summary>
        /// Starts at the default value of EnumFechas, which the first load from InitializeAsync
        /// uses.
        /// </summary>
        private EnumFechas _fechaSeleccionada;
        public List<string> FechasConsulta { get; } = EnumUtil.GetListaEnumeradosFromDescripcion(typeof(EnumFechas));
        private string _criterioBusqueda = string.Empty;
        /// <summary>
        /// SearchAsync parses the picked text with Enum.TryParse, which matches member names or
        /// numbers, so a criterion is used only when its text parses that way.
        /// </summary>
        public List<string> CriteriosBusqueda { get; } = EnumUtil.GetListaEnumeradosFromDescripcion(typeof(EnumCriteriosBusqueda));
        /// <summary>
        /// Holds the last card passed to HideOrShowCita; it is compared by reference, so after
        /// Citas is reloaded it still points to an item of the old list.
        /// </summary>
        public ConsultorioCitasDiariaModel CitaAnterior;
        private string _searchText = string.Empty;

        public CitaViewModel()
        {
        }

        /// <summary>
        /// navigationData is ignored; the first load uses the current FechaSeleccionada with no
        /// filter.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            await ConsultaCitas(); //Por defecto, hoy
        }

        //carga las citas del doctor logueado para N dias (hoy por defauklt, cambiar si consulta es por otra fecha)
        private async Task ConsultaCitas(int filtroId = 0, string valorFiltro = null)
        {
            try
            {
                IsBusy = true;
                IsEnabled = false;
                // Both ends default to now, so a period not handled by the switch queries only
                // today.
                DateTime fechaInicio = DateTime.Now;
                DateTime fechaFin = DateTime.Now;
                var modelo = AppSettings.GetModelo<MedicoInfoModel>();
                var periodo = FechaSeleccionada;
                switch (periodo) {
                    case EnumFechas.Hoy:
                        fechaInicio = DateTime.Now;
                        fechaFin = DateTime.Now;
                        break;
                    // Example: if today is day 10 of a month, the range runs from day 3 to day 10,
                    // both ends taking the current time of day.
                    case EnumFechas.UltimaSemana:
                        fechaInicio = DateTime.Now.AddDays(-7);
                        fechaFin = DateTime.Now;
                        break;
                    // AddMonths clamps the day, so from day 31 it gives the last day of the
                    // previous month when that month is shorter.
                    case EnumFechas.UltimoMes:
                        fechaInicio = DateTime.Now.AddMonths(-1);
                        fechaFin = DateTime.Now;
                        break;
                    case EnumFechas.EsteMes:
                        fechaInicio = ClsUtil.GetPrimerDiaMesActual(DateTime.Now);
                        fechaFin = ClsUtil.GetUltimoDiaMesActual(DateTime.Now);
                        break;
                }
                
                // Dates are sent as year-month-day without zero padding, so month 3, day 5 is
                // written with "-3-5" at the end.
                var _agendaRequest = new AgendaRequestModel()
                {
                    establecimientoSaludId = modelo.EstablecimientoSaludId,
                    servicioId = modelo.ServicioId,
                    consultorioId = modelo.ConsultorioId,
                    fechaInicio = string.Format("{0}-{1}-{2}", fechaInicio.Year, fechaInicio.Month, fechaInicio.Day),
                    fechaFin = string.Format("{0}-{1}-{2}", fechaFin.Year, fechaFin.Month, fechaFin.Day),
                    canalId = AppSettings.Canal,
                    filtroId = filtroId,
                    valorFiltro = valorFiltro
                };
                
                // Citas is replaced only after the request succeeds, so on any exception the
                // previous list stays on screen. An answer for a period that was changed while it
                // loaded is dropped; the newer period's load fills the list.
                var _agendaResponse = await requestService.PostAsync<AgendaRequestModel, AgendaResponseModel>(urlDisponibilidad, _agendaRequest, AppSettings.Token);
                if (periodo == FechaSeleccionada)
                    Citas = AgendaUtils.GetCitas(_agendaResponse, true);
            }
            catch (Services.Authentication.ServiceAuthenticationException)
            {
                // An authentication failure clears the session and returns to login; finally still
                // resets the busy flags.
                await LogOut();
                return;
            }
            catch (Exception ex)
            {
                // Any other failure shows one generic alert, and the exception text is not shown.
                await dialogService.ShowAlertAsync("Ha ocurrido un error, intente nuevamente", "Error", "Ok");
                return;
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Each of these getters builds a new command every time it is read.
        /// </summary>
        public ICommand CitaSelectCommand => new Command<ConsultorioCitasDiariaModel>(NavigateToDetailCita);
        public ICommand SelectedIndexChangeCommand => new AsyncCommand(SelectedIndexChangeAsync);
        public ICommand SearchCommand => new AsyncCommand(SearchAsync);
        /// <summary>
        /// The async void handlers run without being awaited; their own try blocks are the only
        /// place their errors are handled.
        /// </summary>
        public ICommand SubsecuenteCommand => new Command<object>((navigationObj) => NavigateToSubsecuenteAsync(navigationObj));
        public ICommand MarcacionCommand => new Command<object>((navigationObj) => SelectMarcacionAsync(navigationObj));

        //modifica el comportamiento de las tarjetas que han sido seleccionadas
        public void HideOrShowCita(ConsultorioCitasDiariaModel cita) {
            // A second tap on the same card toggles it; tapping another card collapses the
            // previous one and opens the new one.
            if(this.CitaAnterior == cita) {
                cita.IsVisible = !cita.IsVisible;
                UpdateCita(cita);
            } else { //is antes habia otra seleccionada, este metodo es para sacar de la colleccion la tarjeta y aniadirla seleccionada
                if(this.CitaAnterior != null) {
                    this.CitaAnterior.IsVisible = false;
                    UpdateCita(this.CitaAnterior);
                }
                cita.IsVisible = true;
                UpdateCita(cita);
            }

            this.CitaAnterior = cita;
        }

        //metodo para modificar los elementos de la coleccion que esta sincroizada con la vista
        public void UpdateCita(ConsultorioCitasDiariaModel cita) {
            // Removing and reinserting at the same index raises collection notifications so the
            // view redraws the card; if the card is not in Citas, IndexOf gives -1, Remove returns
            // false and nothing is inserted.
            int index = this.Citas.IndexOf(cita);

            if(this.Citas.Remove(cita)) {
                this.Citas.Insert(index, cita);
            }
        }

        public ObservableCollection<ConsultorioCitasDiariaModel> Citas
        {
            get { return _citas; }
            set
            {
                // Raises the notification on every set, even when the same list is assigned again.
                _citas = value;
                OnPropertyChanged("Citas");
            }
        }

        public EnumFechas FechaSeleccionada
        {
            get { return _fechaSeleccionada; }
            set
            {
                // Only a changed value triggers a reload, but the notification below is raised
                // either way.
                if (_fechaSeleccionada != value)
                {
                    _fechaSeleccionada = value;
                    // Started on the calling (UI) thread and not awaited, so the setter returns at
                    // its first await; ConsultaCitas handles its own errors.
                    _ = ConsultaCitas();
                }
                OnPropertyChanged("FechaSeleccionada");
            }
        }

        public string CriterioSeleccionado
        {
            get { return _criterioBusqueda; }
            set
            {
                    _criterioBusqueda = value;
                OnPropertyChanged("CriterioSeleccionado");
            }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                OnPropertyChanged("SearchText");
            }
        }

        //se duplica codigo de la coleccion de citas para pasar a la vista de detalle de citas, debido a problemas al modificar la coleccion original (muestra todo en blanco la coleccion)
        private async void NavigateToDetailCita(ConsultorioCitasDiariaModel cita)
        {
            // A null selection does not navigate.
            if (cita != null)
            {
                await navigationService.NavigateToAsync<CitaDetailViewModel>(cita);
            }
            await Task.FromResult(true);
        }

        private async void NavigateToSubsecuenteAsync(object navigationObj)
        {
            try
            {
                await navigationService.NavigateToAsync<SubsecuenteViewModel>(navigationObj);
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync("Ha ocurrido un error, intente nuevamente", "Error", "Ok");
            }
        }

        //marcacion de inasistencia de una cita tomada por pacientes
        private async void SelectMarcacionAsync(object navigationObj)
        {
            try
            {
                ConsultorioCitasDiariaModel cita;

                // The as cast gives null for any other type, and reading cita.Estado then throws;
                // the catch below shows that message and finally resets the flags.
                cita = navigationObj as ConsultorioCitasDiariaModel;

                string urlMarcacion = AppSettings.BaseURL + "medico/marcarcita";

                IsBusy = true;
                IsEnabled = false;

                string comentario = "comentario";

                // Nothing is sent when Estado does not parse as an EnumEstadosMarcacion member
                // name or number.
                if (Enum.TryParse(cita.Estado, out EnumEstadosMarcacion estadoMarcacion)) {
                    var model = new MarcacionCitaModel()
                    {
                        establecimientoSaludId = cita.EstablecimientoSaludId,
                        citaId = cita.IdCitaPaciente,
                        estadoMarcacionId = estadoMarcacion == EnumEstadosMarcacion.Asistida ? (int)EnumEstadosMarcacion.Asistida : (int)EnumEstadosMarcacion.NoAsistida,
                        aplicacionRolId = 41,
                        rolId = 49,
                        horarioAtencionTipoId = cita.HorarioAtencionTipoId,
                        comentario = estadoMarcacion == EnumEstadosMarcacion.Asistida ? string.Empty : comentario,
                        usuarioId = AppSettings.UsuarioId,
                    };

                    var _marcacion = await requestService.PostAsync<MarcacionCitaModel>(urlMarcacion, model, AppSettings.Token);

                    // The server's message is shown whenever it is present, whether or not the
                    // mark succeeded.
                    if (_marcacion != null && !string.IsNullOrEmpty(_marcacion.mensaje))
                    {
                        await dialogService.ShowAlertAsync(_marcacion.mensaje, "Información", "Ok");
                    }

                    // On success Estado becomes the enum's description; otherwise it goes back to
                    // EstadoAnterior.
                    if (_marcacion != null && _marcacion.esMarcada)
                    {
                        cita.Estado = estadoMarcacion.GetEnumDescripcion();
                    }
                    else
                    {
                        cita.Estado = cita.EstadoAnterior;
                    }

                    // Refreshes the card so the new Estado is drawn.
                    UpdateCita(cita);
                }                
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(ex.Message, "Error", "Ok");
                return;
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }

        private async Task SelectedIndexChangeAsync()
        {
            // Reloads the current period without a filter, so any earlier search filter is
            // dropped.
            await ConsultaCitas();
        }

        private async Task SearchAsync()
        {
            // Returns without a message when the criterion does not parse or the search text is
            // empty.
            if (!Enum.TryParse(CriterioSeleccionado, out EnumCriteriosBusqueda criterioValue)) { return; }
            if (string.IsNullOrEmpty(SearchText)) { return; }
                // The criterion's numeric value is sent as filtroId; the filter is not kept, so
                // the next period change reloads unfiltered.
                await ConsultaCitas((int)(criterioValue), SearchText);
        }
    }
}
