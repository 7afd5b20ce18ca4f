using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Base;
using Syncfusion.SfSchedule.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace dratatia.movil.ViewModels.Agenda
{
    /// <summary>
    /// Clase HistorialCitasUserViewModel, historial de citas del paciente en un calendario
    /// mensual; al tocar un día se listan sus citas (asignadas y canceladas)
    /// </summary>
    public class HistorialCitasUserViewModel : ViewModelBase
    {
        #region Private
        /// <summary>
        /// Url del historial de citas de la persona
        /// </summary>
        protected readonly string urlCitaHistorial = AppSettings.BaseURL + "historial/vigentesPersona";

        /// <summary>
        /// Formato con el que el servidor envía FechaHoraProgramada
        /// </summary>
        private const string FormatoFechaHora = "dd/MM/yyyy HH:mm:ss";

        /// <summary>
        /// Todas las citas del rango consultado
        /// </summary>
        private List<CitaHistorialResponse> _historial = new List<CitaHistorialResponse>();

        private ObservableCollection<ScheduleAppointment> _historialCitasFechas;
        private ObservableCollection<CitaHistorialResponse> _listaCitasDia;
        private string _paciente;
        private bool _panelCitasIsVisible;
        private bool _panelLoading;
        #endregion

        #region Properties
        /// <summary>
        /// Citas mostradas en el calendario
        /// </summary>
        public ObservableCollection<ScheduleAppointment> HistorialCitasFechas
        {
            get => _historialCitasFechas;
            set
            {
                _historialCitasFechas = value;
                OnPropertyChanged(nameof(HistorialCitasFechas));
            }
        }

        /// <summary>
        /// Citas del día seleccionado
        /// </summary>
        public ObservableCollection<CitaHistorialResponse> ListaCitasDia
        {
            get => _listaCitasDia;
            set
            {
                _listaCitasDia = value;
                OnPropertyChanged(nameof(ListaCitasDia));
            }
        }

        /// <summary>
        /// Nombre del paciente
        /// </summary>
        public string Paciente
        {
            get => _paciente;
            set
            {
                _paciente = value;
                OnPropertyChanged(nameof(Paciente));
            }
        }

        /// <summary>
        /// Indica si se muestran las citas del día
        /// </summary>
        public bool PanelCitasIsVisible
        {
            get => _panelCitasIsVisible;
            set
            {
                _panelCitasIsVisible = value;
                OnPropertyChanged(nameof(PanelCitasIsVisible));
            }
        }

        /// <summary>
        /// Indica si se muestra el panel de carga
        /// </summary>
        public bool PanelLoading
        {
            get => _panelLoading;
            set
            {
                _panelLoading = value;
                OnPropertyChanged(nameof(PanelLoading));
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Lista las citas del día tocado en el calendario
        /// </summary>
        public ICommand SeleccionarDiaCommand => new AsyncCommand(SeleccionarDiaAsync);
        #endregion

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public HistorialCitasUserViewModel()
        {
            HistorialCitasFechas = new ObservableCollection<ScheduleAppointment>();
            ListaCitasDia = new ObservableCollection<CitaHistorialResponse>();
            PanelCitasIsVisible = false;
            PanelLoading = false;
            Paciente = AppSettings.Paciente;
        }

        /// <summary>
        /// Método que consulta el historial al abrir la pantalla
        /// </summary>
        /// <param name="navigationData">Objeto de navegación (no utilizado)</param>
        /// <returns>Devuelve una operación de Task</returns>
        public override async Task InitializeAsync(object navigationData)
        {
            await ListarHistorialCitas();
        }

        #region Methods
        /// <summary>
        /// Método que consulta las citas del paciente desde un año atrás hasta tres meses
        /// adelante, en cualquier estado, y las coloca en el calendario
        /// </summary>
        /// <returns>Devuelve una operación de Task</returns>
        private async Task ListarHistorialCitas()
        {
            try
            {
                PanelLoading = true;
                IsBusy = true;

                var request = new CitaHistorialRequest
                {
                    FechaDesde = DateTime.Today.AddYears(-1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    FechaHasta = DateTime.Today.AddMonths(3).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    PacienteId = AppSettings.PacienteId,
                    PersonaId = AppSettings.PacienteId,
                    PersonaPacienteId = AppSettings.PacienteId,
                    ServicioId = 0,
                    CitaEstadoId = 0,
                    UsuarioId = AppSettings.UsuarioId
                };

                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                var response = await requestService.PostAsync<CitaHistorialRequest, List<CitaHistorialResponse>>(urlCitaHistorial, request, AppSettings.Token);
                _historial = response ?? new List<CitaHistorialResponse>();

                var citas = new ObservableCollection<ScheduleAppointment>();
                foreach (var cita in _historial)
                {
                    var inicio = ObtenerFecha(cita);
                    citas.Add(new ScheduleAppointment
                    {
                        StartTime = inicio,
                        EndTime = inicio.AddMinutes(30),
                        Subject = $"{cita.NombreServicio} ({cita.NombreCitaEstado})",
                        Notes = cita.NombreEstablecimiento
                    });
                }
                HistorialCitasFechas = citas;
            }
            catch (ServiceAuthenticationException)
            {
                await LogOut();
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                PanelLoading = false;
                IsBusy = false;
            }
        }

        /// <summary>
        /// Método que convierte FechaHoraProgramada ("dd/MM/yyyy HH:mm:ss") en fecha
        /// </summary>
        /// <param name="cita">Cita del historial</param>
        /// <returns>Devuelve la fecha y hora programada</returns>
        private static DateTime ObtenerFecha(CitaHistorialResponse cita)
        {
            return DateTime.ParseExact(cita.FechaHoraProgramada, FormatoFechaHora, CultureInfo.InvariantCulture);
        }
        #endregion

        #region Events
        /// <summary>
        /// Método que toma el día tocado del calendario (CellTappedEventArgs) y lista sus citas
        /// ordenadas por hora
        /// </summary>
        /// <param name="args">Argumentos del toque en la celda</param>
        /// <returns>Devuelve una operación de Task</returns>
        private async Task SeleccionarDiaAsync(object args)
        {
            try
            {
                if (!(args is CellTappedEventArgs celda))
                    return;

                var dia = celda.Datetime.Date;
                var citasDia = _historial
                    .Where(x => ObtenerFecha(x).Date == dia)
                    .OrderBy(ObtenerFecha)
                    .ToList();

                ListaCitasDia = new ObservableCollection<CitaHistorialResponse>(citasDia);
                PanelCitasIsVisible = citasDia.Count > 0;
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }
        #endregion
    }
}
