/*
 * Runs the screen for booking, or rebooking, a medical appointment. It loads the user's location
 * and then moves through a chain of choices: service, reason, health establishment, day and hour.
 * Each level is fetched from the backend and shown to the page through observable collections and
 * visibility flags. The constructor picks the starting path: a stored MedicoInfoModel supplies the
 * district and a service list filtered with TipoServicioId 2, while without one the patient's
 * address is queried and the full service list is loaded. In rebooking mode the stored
 * CitaHistorialResponse supplies the service, reason and establishment, and the flow goes straight
 * to the days panel. ServicioId, EstablecimientoSaludId and MotivoSeleccionado are set along the
 * way and read again by the day, hour and appointment requests, so they must be set before those
 * loads run.
 */
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels.Agenda
{
    /// <summary>
    /// dialogService, requestService, navigationService, IsBusy, IsEnabled, LogOut and
    /// ObtenerMensaje are used here without being declared, so they come from ViewModelBase. Every
    /// loader catches its own exceptions and reports them in a dialog instead of passing them to
    /// the caller.
    /// </summary>
    public class AgendaUserViewModel : ViewModelBase
    {
        /// <summary>
        /// District sent in the establishment search. It is filled from the patient's address
        /// lookup, or from the doctor model in doctor mode.
        /// </summary>
        public int DistritoId { get; set; }
        /// <summary>
        /// Service id sent in the day, hour and appointment requests. It is set when a service is
        /// chosen, or taken from the appointment being rebooked. AgendarCita narrows it with
        /// Convert.ToInt16, which throws above 32767.
        /// </summary>
        public int ServicioId { get; set; }
        /// <summary>
        /// Establishment id sent in the hour and appointment requests. AgendarCita narrows it with
        /// Convert.ToInt32, which throws for values outside the int range.
        /// </summary>
        public long EstablecimientoSaludId { get; set; }
        protected readonly string urlBusquedaDireccion = $"{AppSettings.BaseURL}busqueda";
        /// <summary>
        /// Three loaders post to this same endpoint: the full list, the rebooking list, and the
        /// list filtered by TipoServicioId 2. They differ only in the request body and in which
        /// fields they copy from the response.
        /// </summary>
        protected readonly string urlServicios = $"{AppSettings.BaseURL}servicio/obtenerservicio_v1";
        protected readonly string urlMotivos = $"{AppSettings.BaseURL}motivo/obtenerMotivosCalificacion";
        protected readonly string urlMotivosServicio = $"{AppSettings.BaseURL}motivo/ObtenerMotivos";
        protected readonly string urlEstablecimientosSalud = $"{AppSettings.BaseURL}disponibilidad/disponibilidadEstablecimiento";
        /// <summary>
        /// Days are fetched from this endpoint unless the selected service is listed in
        /// AppSettings.ServicioCalificacion. In that case the endpoint on the next line is used.
        /// </summary>
        protected readonly string urlDiasDisponibilidad = $"{AppSettings.BaseURL}disponibilidad/disponibilidadFechasServicioMotivo";
        protected readonly string urlDiasDisponibilidadCalificacion = $"{AppSettings.BaseURL}disponibilidad/disponibilidadFechasCalificacion";
        /// <summary>
        /// Hours are requested by POST to this endpoint, and the appointment itself by POST to
        /// urlAgendarCita.
        /// </summary>
        protected readonly string urlHorarioDisponible = $"{AppSettings.BaseURL}disponibilidad";
        protected readonly string urlAgendarCita = $"{AppSettings.BaseURL}cita";

        private ServicioResponse _servicioSeleccionado;
        private MedicoInfoModel _medico;
        /// <summary>
        /// When not null, the screen runs in doctor mode. AgendarCita also reads it to set EsMedico
        /// on the appointment request.
        /// </summary>
        public MedicoInfoModel Medico
        {
            get => _medico;
            set
            {
                _medico = value;
                OnPropertyChanged("Medico");
            }
        }

        /// <summary>
        /// Its ServicioId is read by the reason and day loaders, and its Mensaje is shown after
        /// booking for some services. Nothing here checks it for null, so a service must be
        /// selected or restored before those calls.
        /// </summary>
        public ServicioResponse ServicioSeleccionado
        {
            get { return _servicioSeleccionado; }
            set
            {
                _servicioSeleccionado = value;
                OnPropertyChanged("ServicioSeleccionado");
            }
        }

        private MotivosResponse _motivoSeleccionado;
        /// <summary>
        /// The day, hour and appointment requests all read CitaMotivoId from this property with no
        /// null check. It must therefore be set, by the user, by auto-selection or by rebooking,
        /// before any of those loads.
        /// </summary>
        public MotivosResponse MotivoSeleccionado
        {
            get { return _motivoSeleccionado; }
            set
            {
                _motivoSeleccionado = value;
                OnPropertyChanged("MotivoSeleccionado");
            }
        }

        private EstablecimientoSaludResponse _establecimientoSaludSeleccionado;
        public EstablecimientoSaludResponse EstablecimientoSaludSeleccionado
        {
            get { return _establecimientoSaludSeleccionado; }
            set
            {
                _establecimientoSaludSeleccionado = value;
                OnPropertyChanged("EstablecimientoSaludSeleccionado");
            }
        }

        private ObservableCollection<ServicioResponse> _servicios;
        public ObservableCollection<ServicioResponse> Servicios
        {
            get { return _servicios; }
            set
            {
                _servicios = value;
                OnPropertyChanged("Servicios");
            }
        }

        private ObservableCollection<ServicioResponse> _serviciosCalificacion;
        /// <summary>
        /// Filled only by CargarServiciosCalificacion, with the secondary services of the service
        /// whose id equals AppSettings.servicioDiscapacidad.
        /// </summary>
        public ObservableCollection<ServicioResponse> ServiciosCalificacion
        {
            get { return _serviciosCalificacion; }
            set
            {
                _serviciosCalificacion = value;
                OnPropertyChanged("ServiciosCalificacion");
            }
        }

        private ObservableCollection<MotivosResponse> _motivosServicio;
        public ObservableCollection<MotivosResponse> MotivosServicio
        {
            get { return _motivosServicio; }
            set
            {
                _motivosServicio = value;
                OnPropertyChanged("MotivosServicio");
            }
        }

        private bool _isVisibleRevDocsCalificacion;
        /// <summary>
        /// Turned on only when the user declines the "CALIFICACIÓN" confirmation in
        /// SeleccionarMotivo. Every reason selection turns it off again.
        /// </summary>
        public bool IsVisibleRevDocsCalificacion
        {
            get { return _isVisibleRevDocsCalificacion; }
            set
            {
                _isVisibleRevDocsCalificacion = value;
                OnPropertyChanged("IsVisibleRevDocsCalificacion");
            }
        }

        private bool _isVisibleMotivosPorServicio;
        /// <summary>
        /// CargarMotivosPorServicio sets it true only when more than one reason comes back.
        /// CargarMotivosCalificacion sets it true whenever at least one comes back.
        /// </summary>
        public bool IsVisibleMotivosPorServicio
        {
            get { return _isVisibleMotivosPorServicio; }
            set
            {
                _isVisibleMotivosPorServicio = value;
                OnPropertyChanged("IsVisibleMotivosPorServicio");
            }
        }

        private ObservableCollection<EstablecimientoSaludResponse> _establecimientosSalud;
        public ObservableCollection<EstablecimientoSaludResponse> EstablecimientosSalud
        {
            get { return _establecimientosSalud; }
            set
            {
                _establecimientosSalud = value;
                OnPropertyChanged("EstablecimientosSalud");
            }
        }

        private ObservableCollection<DiaDisponibilidadAgenda> _diasDisponibles;
        public ObservableCollection<DiaDisponibilidadAgenda> DiasDisponibles
        {
            get { return _diasDisponibles; }
            set
            {
                _diasDisponibles = value;
                OnPropertyChanged("DiasDisponibles");
            }
        }

        private ObservableCollection<HorarioDisponibleResponse> _horasDisponiblesMatutino;
        /// <summary>
        /// Hours whose TipoHorario is exactly "Mañana" go here. Every other hour goes to
        /// HorasDisponiblesVespertino.
        /// </summary>
        public ObservableCollection<HorarioDisponibleResponse> HorasDisponiblesMatutino
        {
            get { return _horasDisponiblesMatutino; }
            set
            {
                _horasDisponiblesMatutino = value;
                OnPropertyChanged("HorasDisponiblesMatutino");
            }
        }

        private ObservableCollection<HorarioDisponibleResponse> _horasDisponiblesVespertino;
        public ObservableCollection<HorarioDisponibleResponse> HorasDisponiblesVespertino
        {
            get { return _horasDisponiblesVespertino; }
            set
            {
                _horasDisponiblesVespertino = value;
                OnPropertyChanged("HorasDisponiblesVespertino");
            }
        }

        private bool _panelDiasIsVisible;
        public bool PanelDiasIsVisible
        {
            get { return _panelDiasIsVisible; }
            set
            {
                _panelDiasIsVisible = value;
                OnPropertyChanged("PanelDiasIsVisible");
            }
        }

        private bool _panelLoading;
        /// <summary>
        /// Loading indicator. Each loader sets it true on entry and false again in its finally
        /// block.
        /// </summary>
        public bool PanelLoading
        {
            get { return _panelLoading; }
            set
            {
                _panelLoading = value;
                OnPropertyChanged("PanelLoading");
            }
        }

        private string _nombreZona;

        public string NombreZona
        {
            get { return _nombreZona; }
            set
            {
                _nombreZona = value;
                OnPropertyChanged("NombreZona");
            }
        }

        private string _nombreDistrito;

        public string NombreDistrito
        {
            get { return _nombreDistrito; }
            set
            {
                _nombreDistrito = value;
                OnPropertyChanged("NombreDistrito");
            }
        }

        private string _nombrePaciente;

        public string NombrePaciente
        {
            get { return _nombrePaciente; }
            set
            {
                _nombrePaciente = value;
                OnPropertyChanged("NombrePaciente");
            }
        }

        private string _nombreCiudadProvincia;

        public string NombreCiudadProvincia
        {
            get { return _nombreCiudadProvincia; }
            set
            {
                _nombreCiudadProvincia = value;
                OnPropertyChanged("NombreCiudadProvincia");
            }
        }

        private string _titulo;

        public string Titulo
        {
            get { return _titulo; }
            set
            {
                _titulo = value;
                OnPropertyChanged("Titulo");
            }
        }

        private bool _panelReagendamientoIsVisible;
        /// <summary>
        /// Set by the constructor as the opposite of PanelCombosIsVisible. The rebooking summary
        /// and the selection lists are never shown together from there.
        /// </summary>
        public bool PanelReagendamientoIsVisible
        {
            get { return _panelReagendamientoIsVisible; }
            set
            {
                _panelReagendamientoIsVisible = value;
                OnPropertyChanged("PanelReagendamientoIsVisible");
            }
        }


        private bool _panelCombosIsVisible;
        public bool PanelCombosIsVisible
        {
            get { return _panelCombosIsVisible; }
            set
            {
                _panelCombosIsVisible = value;
                OnPropertyChanged("PanelCombosIsVisible");
            }
        }

        private bool _panelCombosServicioIsVisible;
        /// <summary>
        /// Shown when the servicioDiscapacidad service is picked, so that its secondary services
        /// can be chosen. For the ids in dxAprobado it is left as it was.
        /// </summary>
        public bool PanelCombosServicioIsVisible
        {
            get { return _panelCombosServicioIsVisible; }
            set
            {
                _panelCombosServicioIsVisible = value;
                OnPropertyChanged("PanelCombosServicioIsVisible");
            }
        }

        private string _servicioReAgendamiento;

        public string ServicioReAgendamiento
        {
            get { return _servicioReAgendamiento; }
            set
            {
                _servicioReAgendamiento = value;
                OnPropertyChanged("ServicioReAgendamiento");
            }
        }

        private string _establecimientoReAgendamiento;

        public string EstablecimientoReAgendamiento
        {
            get { return _establecimientoReAgendamiento; }
            set
            {
                _establecimientoReAgendamiento = value;
                OnPropertyChanged("EstablecimientoReAgendamiento");
            }
        }


        private bool _panelHorasIsVisible;
        public bool PanelHorasIsVisible
        {
            get { return _panelHorasIsVisible; }
            set
            {
                _panelHorasIsVisible = value;
                OnPropertyChanged("PanelHorasIsVisible");
            }
        }

        /// <summary>
        /// These properties are expression-bodied, so every read creates a new Command that wraps
        /// the matching handler. Each handler takes the tapped item as its parameter.
        /// </summary>
        public ICommand SeleccionarServicioCommand => new Command<ServicioResponse>(SeleccionarServicio);
        public ICommand SeleccionarMotivoCommand => new Command<MotivosResponse>(SeleccionarMotivo);
        public ICommand SeleccionarESCommand => new Command<EstablecimientoSaludResponse>(SeleccionarES);
        public ICommand SeleccionarDiaCommand => new Command<DiaDisponibilidadAgenda>(SeleccionarDia);
        public ICommand SeleccionarHoraCommand => new Command<HorarioDisponibleResponse>(SeleccionarHora);

        public AgendaUserViewModel()
        {

            // All collections are created before any loader starts, because the loaders call Add
            // and Clear on them without null checks.
            Servicios = new ObservableCollection<ServicioResponse>();
            ServiciosCalificacion = new ObservableCollection<ServicioResponse>();
            MotivosServicio = new ObservableCollection<MotivosResponse>();
            EstablecimientosSalud = new ObservableCollection<EstablecimientoSaludResponse>();
            DiasDisponibles = new ObservableCollection<DiaDisponibilidadAgenda>();
            HorasDisponiblesMatutino = new ObservableCollection<HorarioDisponibleResponse>();
            HorasDisponiblesVespertino = new ObservableCollection<HorarioDisponibleResponse>();
            PanelHorasIsVisible = false;
            PanelDiasIsVisible = false;
            IsVisibleMotivosPorServicio = false;
            IsVisibleRevDocsCalificacion = false;
            IsEnabled = true;
            PanelLoading = false;

            // Reads a previously stored doctor model. A null result means the screen runs in
            // patient mode.
            Medico = AppSettings.GetModelo<MedicoInfoModel>();

            if (Medico != null)
            {
                // Both calls are async void, so the constructor does not wait for them. The
                // district data and the service list load concurrently after construction returns.
                CargarDistritoMedico(Medico);
                CargaServicioPrimerNivel();

            }
            else {
                CargarDireccionPaciente();
                // When rebooking, CargarServicios is skipped because CargarDatosReAgendamiento
                // loads the services itself through CargarServiciosReagendamiento.
                if (!AppSettings.EsReAgendamiento)
                {
                    CargarServicios();
                }
            }
            
            // The rebooking check runs in both the doctor and patient paths, after the location
            // and service loads have been started.
            if (AppSettings.EsReAgendamiento)
            {
                CitaHistorialResponse citaHistorialResponse = AppSettings.GetModelo<CitaHistorialResponse>();
                if (citaHistorialResponse != null)
                {
                    // Only a stored appointment with a positive CitaId switches the screen to
                    // rebooking. Otherwise Titulo and the panel flags are not set on this path.
                    if (citaHistorialResponse.CitaId > 0)
                    {
                        // For example, CitaId 57 produces the title "ReAgendar Cita #57".
                        Titulo = $"ReAgendar Cita #{citaHistorialResponse.CitaId.ToString()}";
                        PanelReagendamientoIsVisible = true;
                        PanelCombosIsVisible = false;
                        CargarDatosReAgendamiento(citaHistorialResponse);
                    }
                }
            }
            else {
                Titulo = "Agenda tu Cita";
                PanelReagendamientoIsVisible = false;
                PanelCombosIsVisible = true;
            }
        }

        /// <summary>
        /// Restores the selections of the appointment being rebooked and loads its available days.
        /// This skips the service, reason and establishment pickers. It is started from the
        /// constructor without being awaited.
        /// </summary>
        private async void CargarDatosReAgendamiento(CitaHistorialResponse citaHistorialResponse)
        {

            try
            {
                // Loads the service list first, because a rebooked secondary service has to be
                // found inside its parent service.
                ObservableCollection<ServicioResponse> servicios = await CargarServiciosReagendamiento();

                // AppSettings.MensajeServicioCalificacion holds entries of the form id,text
                // separated by "|". For example, "7,A|9,B" gives the keys 7 and 9. A repeated id
                // makes Add throw, and an entry without a comma makes the [1] index throw; both
                // end in the generic error alert.
                var dicServicioMotivo = new Dictionary<short, string>();
                foreach (var item in AppSettings.MensajeServicioCalificacion.Split('|'))
                {
                    dicServicioMotivo.Add(Convert.ToInt16(item.Split(',')[0]), item.Split(',')[1]);
                }

                // When the appointment's service is one of those keys, it is looked up among the
                // secondary services of the servicioDiscapacidad service. The rebuilt selection
                // then carries MensajeGuardadoCita as Mensaje, which AgendarCita shows after
                // booking. If nothing matches, ServicioSeleccionado keeps its previous value.
                if (dicServicioMotivo.Any(x => x.Key == citaHistorialResponse.ServicioId))
                {
                    foreach (ServicioResponse item in servicios)
                    {
                        if (item.ServicioId == AppSettings.servicioDiscapacidad)
                        {
                            foreach (ServicioSecundario serSec in item.LstServicioSecundario)
                            {
                                if (serSec.ServicioId == citaHistorialResponse.ServicioId)
                                {
                                    ServicioSeleccionado = new ServicioResponse { Nombre = serSec.Nombre, ServicioId = serSec.ServicioId, Mensaje = serSec.MensajeGuardadoCita };
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Any other service is rebuilt only from the history record and has no
                    // Mensaje.
                    ServicioSeleccionado = new ServicioResponse { ServicioId = citaHistorialResponse.ServicioId, Nombre = citaHistorialResponse.NombreServicio };
                }

                // ServicioId, EstablecimientoSaludId and MotivoSeleccionado are assigned before
                // CargarDiasDisponibles because its query reads them. Only the reason's id and
                // name are restored.
                PanelLoading = true;
                ServicioReAgendamiento = citaHistorialResponse.NombreServicio;
                EstablecimientoReAgendamiento = citaHistorialResponse.NombreEstablecimiento;
                EstablecimientoSaludId = citaHistorialResponse.EstablecimientoSaludId;
                ServicioId = citaHistorialResponse.ServicioId;
                MotivoSeleccionado = new MotivosResponse { CitaMotivoId = citaHistorialResponse.CitaMotivoId, Nombre = citaHistorialResponse.NombreCitaMotivo };
                await CargarDiasDisponibles(citaHistorialResponse.EstablecimientoSaludId);
                PanelDiasIsVisible = true;
                PanelLoading = false;
            }
            catch (ServiceAuthenticationException ex)
            {
                // An authentication failure ends the session through the inherited LogOut.
                await LogOut();
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Gets the patient's zone, district and city/province with a GET whose query parameters
        /// are pacienteId and empresaAplicacionId, then sets the displayed patient name. IsBusy and
        /// IsEnabled lock the page while this runs.
        /// </summary>
        private async void CargarDireccionPaciente()
        {
            try
            {
                IsBusy = true;
                IsEnabled = false;

                Dictionary<string, string> paramBusqueda = new Dictionary<string, string>();
                paramBusqueda.Add("pacienteId", AppSettings.PacienteId.ToString());
                paramBusqueda.Add("empresaAplicacionId", AppSettings.EmpAppId.ToString());

                // With no connection it shows an alert and returns. The finally block still
                // unlocks the page.
                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                PersonaDireccionResponse personaDireccionResponse = await requestService.GetAsync<PersonaDireccionResponse>(urlBusquedaDireccion, paramBusqueda, AppSettings.Token, false);
                // A null response leaves the location fields unset, but the patient name is still
                // filled in below.
                if (personaDireccionResponse != null)
                {
                    NombreZona = personaDireccionResponse.NombreZona;
                    NombreDistrito = personaDireccionResponse.NombreDistrito;
                    DistritoId = personaDireccionResponse.JerarquiaDistritoId;
                    // The combined label needs both parts. For example, the city "C" and the
                    // province "P" give "C, P". If either is null, NombreCiudadProvincia is left
                    // unchanged.
                    if (personaDireccionResponse.NombreProvincia != null && personaDireccionResponse.NombreCiudad != null)
                    {
                        NombreCiudadProvincia = string.Format("{0}, {1}", personaDireccionResponse.NombreCiudad, personaDireccionResponse.NombreProvincia);
                    }

                    
                }

                // Rebooking shows AppSettings.Persona, and a new booking shows
                // AppSettings.Paciente.
                if (AppSettings.EsReAgendamiento)
                {
                    NombrePaciente=AppSettings.Persona;
                }
                else
                {
                    NombrePaciente = AppSettings.Paciente;
                }

                IsBusy = false;
                IsEnabled = true;
            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                // HTTP failures show the generic message and send the user back to the
                // MainViewModel screen.
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
                await navigationService.NavigateToAsync<Navigation.MainViewModel>();
            }
            catch (Exception ex)
            {
                // Any other exception has its message mapped through ObtenerMensaje before it is
                // shown, and then the user is sent back to the main screen.
                string mensaje = await ObtenerMensaje(ex.Message);
                await dialogService.ShowAlertAsync(mensaje, "Error", "Aceptar");
                await navigationService.NavigateToAsync<Navigation.MainViewModel>();
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Doctor-mode counterpart of CargarDireccionPaciente. It copies the location from the
        /// stored doctor model instead of calling the backend.
        /// </summary>
        private async void CargarDistritoMedico(MedicoInfoModel medico)
        {
            try
            {
                
                    NombreZona = medico.NombreZona;
                    NombreDistrito = medico.NombreDistrito;
                    DistritoId = medico.DistritoId;

                // Copies PacienteId into AppSettings.PersonaId. AgendarCita later sends PersonaId
                // in the appointment request.
                AppSettings.PersonaId = AppSettings.PacienteId;
                if (AppSettings.EsReAgendamiento)
                {
                    NombrePaciente = AppSettings.Persona;
                }
                else
                {
                    NombrePaciente = AppSettings.Paciente;
                }
            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
                await navigationService.NavigateToAsync<Navigation.MainViewModel>();
            }
            catch (Exception ex)
            {
                string mensaje = await ObtenerMensaje(ex.Message);
                await dialogService.ShowAlertAsync(mensaje, "Error", "Aceptar");
                await navigationService.NavigateToAsync<Navigation.MainViewModel>();
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Posts the patient and establishment ids to the services endpoint and appends every
        /// returned service to Servicios. Each service is copied along with its secondary services.
        /// </summary>
        private async void CargarServicios()
        {
            try
            {
                PanelLoading = true;
                ServicioRequest servicioRequest = new ServicioRequest() { PacienteId = AppSettings.PacienteId, EstablecimientoSaludId = AppSettings.EstablecimientoId };

                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                List<ServicioResponse> servicios = await requestService.PostAsync<ServicioRequest, List<ServicioResponse>>(urlServicios, servicioRequest, AppSettings.Token);
                // A null response makes Count throw here, which ends in the generic error alert.
                // An empty list simply adds nothing.
                if (servicios.Count > 0)
                {
                    foreach (ServicioResponse servicio in servicios)
                    {
                        // A new list is made for every service. Services without secondaries
                        // therefore get an empty list instead of null, and
                        // CargarServiciosCalificacion relies on that when it reads Count.
                        List<ServicioSecundario> listaServSecun = new List<ServicioSecundario>();

                        if (servicio.LstServicioSecundario != null && servicio.LstServicioSecundario.Count() > 0)
                        {
                            foreach (ServicioSecundario servSec in servicio.LstServicioSecundario)
                            {
                                listaServSecun.Add(new ServicioSecundario { Nombre = servSec.Nombre, ServicioId = servSec.ServicioId, Mensaje = servSec.Mensaje, MensajeGuardadoCita = servSec.MensajeGuardadoCita });

                            }
                            servicio.LstServicioSecundario = listaServSecun;
                        }
                        // Only the four listed fields are copied into the new entry. Other
                        // response fields are not carried into Servicios.
                        Servicios.Add(new ServicioResponse { Nombre = servicio.Nombre, ServicioId = servicio.ServicioId, Mensaje = servicio.Mensaje, LstServicioSecundario = listaServSecun });
                    }
                }
                PanelLoading = false;
            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                PanelLoading = false;
            }
        }

        /// <summary>
        /// Same load and copy as CargarServicios, but it returns Servicios to
        /// CargarDatosReAgendamiento. It does not touch PanelLoading, and it reports every error
        /// with the generic alert.
        /// </summary>
        private async Task<ObservableCollection<ServicioResponse>> CargarServiciosReagendamiento()
        {
            try
            {
                ServicioRequest servicioRequest = new ServicioRequest() { PacienteId = AppSettings.PacienteId, EstablecimientoSaludId = AppSettings.EstablecimientoId };

                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    // When offline it returns Servicios as it stands, which is empty on the first
                    // call. The caller's search then finds no matching service.
                    return Servicios;
                }

                List<ServicioResponse> servicios = await requestService.PostAsync<ServicioRequest, List<ServicioResponse>>(urlServicios, servicioRequest, AppSettings.Token);
                if (servicios.Count > 0)
                {
                    foreach (ServicioResponse servicio in servicios)
                    {
                        List<ServicioSecundario> listaServSecun = new List<ServicioSecundario>();

                        if (servicio.LstServicioSecundario != null && servicio.LstServicioSecundario.Count() > 0)
                        {
                            foreach (ServicioSecundario servSec in servicio.LstServicioSecundario)
                            {
                                listaServSecun.Add(new ServicioSecundario { Nombre = servSec.Nombre, ServicioId = servSec.ServicioId, Mensaje = servSec.Mensaje, MensajeGuardadoCita = servSec.MensajeGuardadoCita });

                            }
                            servicio.LstServicioSecundario = listaServSecun;
                        }
                        Servicios.Add(new ServicioResponse { Nombre = servicio.Nombre, ServicioId = servicio.ServicioId, Mensaje = servicio.Mensaje, LstServicioSecundario = listaServSecun });
                    }
                }
                // The returned collection is the shared Servicios instance, so the caller and the
                // page see the same entries.
                return Servicios;
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
                return Servicios;
            }
        }

        /// <summary>
        /// Lists the secondary services of the chosen service in ServiciosCalificacion. The list is
        /// cleared first, so picking another parent service replaces the old entries.
        /// </summary>
        private async void CargarServiciosCalificacion(ServicioResponse servicioResponse)
        {
            try
            {
                PanelLoading = true;

                ServiciosCalificacion.Clear();

                // Lists built by CargarServicios are never null. A null list, such as one from a
                // service loaded by CargaServicioPrimerNivel, throws here and ends in the generic
                // alert.
                if (servicioResponse.LstServicioSecundario.Count > 0)
                {
                    foreach (ServicioSecundario servSec in servicioResponse.LstServicioSecundario)
                    {
                        // Mensaje is filled from MensajeGuardadoCita. If this entry becomes
                        // ServicioSeleccionado, AgendarCita shows that text after booking.
                        ServiciosCalificacion.Add(new ServicioResponse { Nombre = servSec.Nombre, ServicioId = servSec.ServicioId, Mensaje = servSec.MensajeGuardadoCita });
                    }
                }

                PanelLoading = false;
            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                PanelLoading = false;
            }
        }


        /// <summary>
        /// Doctor-mode service load. The request adds TipoServicioId 2, and only Nombre and
        /// ServicioId are copied. The resulting entries have no Mensaje and no secondary-service
        /// list.
        /// </summary>
        private async void CargaServicioPrimerNivel()
        {
            try
            {
                PanelLoading = true;
                ServicioRequest servicioRequest = new ServicioRequest() { PacienteId = AppSettings.PacienteId, EstablecimientoSaludId = AppSettings.EstablecimientoId, TipoServicioId = 2 };

                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                List<ServicioResponse> servicios = await requestService.PostAsync<ServicioRequest, List<ServicioResponse>>(urlServicios, servicioRequest, AppSettings.Token);
                if (servicios.Count > 0)
                {
                    foreach (ServicioResponse servicio in servicios)
                    {
                        Servicios.Add(new ServicioResponse { Nombre = servicio.Nombre, ServicioId = servicio.ServicioId });
                    }
                }
                PanelLoading = false;
            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                PanelLoading = false;
            }
        }

        /// <summary>
        /// Posts the selected service, the patient and the establishment to the reasons endpoint
        /// and appends the results to MotivosServicio. The table is shown whenever at least one
        /// reason comes back, and no reason is ever auto-selected. MotivosServicio is not cleared
        /// here.
        /// </summary>
        private async Task CargarMotivosCalificacion()
        {
            try
            {
                PanelLoading = true;
                // ServicioSeleccionado must already be set. EstablecimientoId is narrowed with
                // Convert.ToInt32, which throws for values outside the int range.
                ServicioMotivoRequest servicioMotivoRequest = new ServicioMotivoRequest()
                {
                    ServicioId = ServicioSeleccionado.ServicioId,
                    PersonaId = AppSettings.PacienteId,
                    EstablecimientoSaludId = Convert.ToInt32(AppSettings.EstablecimientoId)
                };

                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                List<MotivosResponse> motivos = await requestService.PostAsync<ServicioMotivoRequest, List<MotivosResponse>>(urlMotivosServicio, servicioMotivoRequest, AppSettings.Token);
                if (motivos.Count > 0)
                {
                    foreach (MotivosResponse motivo in motivos)
                    {
                        MotivosServicio.Add(new MotivosResponse { Nombre = motivo.Nombre, CitaMotivoId = motivo.CitaMotivoId, Descripcion = motivo.Descripcion });
                    }

                    IsVisibleMotivosPorServicio = true;
                }
                PanelLoading = false;
            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                PanelLoading = false;
            }
        }

        /// <summary>
        /// Loads the reasons for the selected service. With several reasons it shows the table.
        /// With exactly one it selects that reason itself, so SeleccionarServicio can go straight
        /// on to the establishments.
        /// </summary>
        private async Task CargarMotivosPorServicio()
        {
            try
            {
                // Hides the table first, so a previous service's table is not left visible while
                // the new list loads.
                IsVisibleMotivosPorServicio = false;

                PanelLoading = true;
                ServicioMotivoRequest servicioMotivoRequest = new ServicioMotivoRequest()
                {
                    ServicioId = ServicioSeleccionado.ServicioId,
                    PersonaId = AppSettings.PacienteId,
                    EstablecimientoSaludId = Convert.ToInt32(AppSettings.EstablecimientoId)
                };

                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                List<MotivosResponse> motivos = await requestService.PostAsync<ServicioMotivoRequest, List<MotivosResponse>>(urlMotivosServicio, servicioMotivoRequest, AppSettings.Token);
                // An empty result leaves the table hidden and MotivoSeleccionado unchanged.
                if (motivos.Count > 0)
                {
                    foreach (MotivosResponse motivo in motivos)
                    {
                        MotivosServicio.Add(new MotivosResponse { Nombre = motivo.Nombre, CitaMotivoId = motivo.CitaMotivoId, Descripcion = motivo.Descripcion });
                    }

                    //Si solo tiene 1 Motivo, no se muestra la tabla de Motivos
                    if (MotivosServicio.Count > 1)
                    {
                        IsVisibleMotivosPorServicio = true;
                    }
                    else
                    {
                        // The single reason is selected by copying only its CitaMotivoId. Nombre
                        // and Descripcion stay unset, and only the id is sent in later requests.
                        MotivoSeleccionado = new MotivosResponse();
                        MotivoSeleccionado.CitaMotivoId = MotivosServicio.FirstOrDefault().CitaMotivoId;
                    }
                }
                PanelLoading = false;
            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                PanelLoading = false;
            }
        }

        /// <summary>
        /// Lists the establishments that offer the service in the user's district. It clears the
        /// old establishments and hides the hours. The days panel stays visible when rebooking and
        /// is hidden otherwise.
        /// </summary>
        private async void CargarEstablecimientosSalud(int servicioId)
        {
            try
            {
                PanelLoading = true;
                EstablecimientosSalud.Clear();

                if (AppSettings.EsReAgendamiento)
                {
                    PanelDiasIsVisible = true;
                }
                else
                {
                    PanelDiasIsVisible = false;
                }

                PanelHorasIsVisible = false;
                // The search is keyed by patient, DistritoId and the given service id. DistritoId
                // must already have been filled by the address or doctor load.
                EstablecimientoSaludRequest establecimientoSaludRequest = new EstablecimientoSaludRequest() { PacienteId = AppSettings.PacienteId, DistritoId = DistritoId, ServicioId = servicioId };

                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                List<EstablecimientoSaludResponse> establecimientos = await requestService.PostAsync<EstablecimientoSaludRequest, List<EstablecimientoSaludResponse>>(urlEstablecimientosSalud, establecimientoSaludRequest, AppSettings.Token);
                // An empty result shows an alert asking the user to pick another service. No list
                // is shown in that case.
                if (establecimientos.Count > 0)
                {
                    foreach (EstablecimientoSaludResponse establecimiento in establecimientos)
                    {
                        EstablecimientosSalud.Add(new EstablecimientoSaludResponse { EstablecimientoId = establecimiento.EstablecimientoId, NombreEstablecimiento = establecimiento.NombreEstablecimiento });
                    }
                }
                else
                {
                    await dialogService.ShowAlertAsync("No existe disponibilidad para el servicio seleccionado, por favor seleccione otro servicio o intente más tarde", "Alerta", "Aceptar");
                }
                PanelLoading = false;
            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                // Unexpected errors here show a message that no establishments are available, not
                // the generic error text.
                await dialogService.ShowAlertAsync("No hay establecimientos disponibles", "Error", "Aceptar");
            }
            finally
            {
                PanelLoading = false;
            }
        }

        /// <summary>
        /// Fetches the available dates as strings for the establishment, service, patient, channel
        /// and selected reason. It replaces the contents of DiasDisponibles.
        /// </summary>
        private async Task CargarDiasDisponibles(long establecimientoSaludId)
        {
            try
            {
                PanelLoading = true;
                DiasDisponibles.Clear();

                Dictionary<string, string> serviceSearch = new Dictionary<string, string>();
                serviceSearch.Add("establecimientoId", establecimientoSaludId.ToString());
                serviceSearch.Add("servicioId", ServicioId.ToString());
                serviceSearch.Add("personaId", AppSettings.PacienteId.ToString());
                serviceSearch.Add("canalId", AppSettings.Canal.ToString());
                // MotivoSeleccionado must be set before this call. Otherwise the read throws and
                // ends in the generic alert.
                serviceSearch.Add("citaMotivoId", MotivoSeleccionado.CitaMotivoId.ToString());

                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                //Valores del 30, 31, 32 cada valor separado por |
                short[] serviciosCalificacion = Array.ConvertAll(AppSettings.ServicioCalificacion.Split('|'), short.Parse);

                // The endpoint is chosen by ServicioSeleccionado.ServicioId, while the query sends
                // the ServicioId property. Both are assigned together in SeleccionarServicio and
                // in rebooking.
                if (serviciosCalificacion.Any(x => x == ServicioSeleccionado.ServicioId))
                {
                    var lstDiasDisponibles = await requestService.GetAsync<List<string>>(urlDiasDisponibilidadCalificacion, serviceSearch, AppSettings.Token, false);
                    foreach (string fecha in lstDiasDisponibles)
                    {
                        // Each date string is kept unchanged as FechaString. SeleccionarDia later
                        // passes it straight on to the hour request.
                        DiasDisponibles.Add(new DiaDisponibilidadAgenda { FechaString = fecha });
                    }
                }
                else
                {
                    var diasDisponibles = await requestService.GetAsync<List<string>>(urlDiasDisponibilidad, serviceSearch, AppSettings.Token, false);
                    foreach (string fecha in diasDisponibles)
                    {
                        DiasDisponibles.Add(new DiaDisponibilidadAgenda { FechaString = fecha });
                    }
                }

                // No dates from either endpoint triggers an alert asking the user to choose
                // another establishment.
                if (DiasDisponibles.Count() == 0)
                {
                    await dialogService.ShowAlertAsync("No existe disponibilidad para el establecimiento seleccionado, por favor seleccione otro establecimiento o intente más tarde", "Alerta", "Aceptar");
                }
                PanelLoading = false;
            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                PanelLoading = false;
            }
        }

        /// <summary>
        /// Posts the chosen date with the establishment, service, patient, channel and reason to
        /// the availability endpoint. The returned slots are split into morning and afternoon
        /// lists, both cleared first.
        /// </summary>
        private async void CargarHorasDisponibles(string fecha)
        {
            try
            {
                PanelLoading = true;
                HorasDisponiblesMatutino.Clear();
                HorasDisponiblesVespertino.Clear();

                short citaMotivoId = 0;
                // MotivoSeleccionado must be set here as well, or the read throws and ends in the
                // generic alert.
                citaMotivoId = MotivoSeleccionado.CitaMotivoId;

                HorarioDisponibleRequest horarioDisponibleRequest = new HorarioDisponibleRequest()
                {
                    EstablecimientoSaludId = EstablecimientoSaludId,
                    ServicioId = ServicioId,
                    PacienteId = AppSettings.PacienteId,
                    Fecha = fecha,
                    Hora = "",
                    CanalId = AppSettings.Canal,
                    CitaMotivoId = citaMotivoId
                };

                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                List<HorarioDisponibleResponse> horarioDisponible = await requestService.PostAsync<HorarioDisponibleRequest, List<HorarioDisponibleResponse>>(urlHorarioDisponible, horarioDisponibleRequest, AppSettings.Token);
                // A null response throws when iterated and ends in the generic alert.
                foreach (HorarioDisponibleResponse horario in horarioDisponible)
                {
                    // Only the exact value "Mañana" counts as morning. Any other value, including
                    // null, puts the slot in the afternoon list.
                    if (horario.TipoHorario == "Mañana")
                    {
                        HorasDisponiblesMatutino.Add(horario);
                    }
                    else
                    {
                        HorasDisponiblesVespertino.Add(horario);
                    }
                }
                PanelLoading = false;
            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                PanelLoading = false;
            }
        }
        /// <summary>
        /// Builds and posts the appointment for the chosen slot, shows the server's message, and
        /// returns to the main screen. The page is locked while this runs.
        /// </summary>
        private async void AgendarCita(HorarioDisponibleResponse horarioDisponibleResponse)
        {
            try
            {
                PanelLoading = true;
                IsEnabled = false;
                long citaId = 0;
                // Keeps only the hours and minutes. For example, Hora "09:30:00" gives "09:30",
                // and FechaHora becomes Fecha plus a space plus "09:30". A Hora without a colon
                // makes the [1] index throw and ends in the generic alert.
                List<string> horaMinuto = horarioDisponibleResponse.Hora.Split(':').ToList();
                string horaMin = horaMinuto[0] + ":" + horaMinuto[1];
                string fechaHora = horarioDisponibleResponse.Fecha + " " + horaMin;

                // When rebooking, PersonaCitaId carries the existing appointment's CitaId. A new
                // booking sends 0.
                if (AppSettings.EsReAgendamiento)
                {
                    citaId= AppSettings.GetModelo<CitaHistorialResponse>().CitaId;
                }

                short citaMotivoId = 0;
                citaMotivoId = MotivoSeleccionado.CitaMotivoId;

                // ServicioId and EstablecimientoSaludId are narrowed with Convert, which throws
                // OverflowException for out-of-range values. EsMedico is true exactly when a
                // doctor model was loaded.
                CitaRequest citaRequest = new CitaRequest()
                {
                    ConsultorioId = horarioDisponibleResponse.ConsultorioId,
                    PersonaId = AppSettings.PersonaId,
                    PacienteId = AppSettings.PacienteId,
                    FechaHora = fechaHora,
                    Duracion = horarioDisponibleResponse.Duracion,
                    CitaPrioridadId = horarioDisponibleResponse.CitaPrioridadId,
                    CitaTipoEntregaId = horarioDisponibleResponse.CitaTipoEntregaId,
                    HorarioAtencionCitaTipoEntregaServId = horarioDisponibleResponse.HorarioAtencionCitaTipoEntregaServId,
                    CitaCondTipoEntrJrqServId = horarioDisponibleResponse.CitaCondTipoEntrJrqServId,
                    ServicioId = Convert.ToInt16(ServicioId),
                    EstablecimientoSaludId = Convert.ToInt32(EstablecimientoSaludId),
                    PersonaCitaId = citaId,
                    CanalId = AppSettings.Canal,
                    EsMedico = Medico != null ? true : false,
                    MarcarCita = false,
                    UsuarioMedicoId = AppSettings.UsuarioId,
                    CitaMotivoId = citaMotivoId,

                };

                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                CitaResponse citaResponse = await requestService.PostAsync<CitaRequest, CitaResponse>(urlAgendarCita, citaRequest, AppSettings.Token);

                // A null response skips both alerts but still returns to the main screen below.
                if (citaResponse != null)
                {
                    if (!AppSettings.EsReAgendamiento)
                    {
                        // The dialog title says Agendamiento or Reagendamiento depending on the
                        // mode. The body is always the message returned by the server.
                        await dialogService.ShowAlertAsync(citaResponse.Mensaje, "Agendamiento", "Aceptar");
                    }
                    else
                    {
                        await dialogService.ShowAlertAsync(citaResponse.Mensaje, "Reagendamiento", "Aceptar");
                    }


                    // MensajeServicioCalificacion is parsed the same way as in
                    // CargarDatosReAgendamiento. Its keys decide whether a second information
                    // alert is shown.
                    var dicServicioMotivo = new Dictionary<short, string>();
                    foreach (var item in AppSettings.MensajeServicioCalificacion.Split('|'))
                    {
                        dicServicioMotivo.Add(Convert.ToInt16(item.Split(',')[0]), item.Split(',')[1]);
                    }

                    if (dicServicioMotivo.Any(x => x.Key == citaRequest.ServicioId))
                    {
                        // Shows the Mensaje of the selected service. For secondary services this
                        // holds their MensajeGuardadoCita.
                        await dialogService.ShowAlertAsync(ServicioSeleccionado.Mensaje, "Información", "Aceptar");
                    }

                }
                // Returns to the main screen whether or not a response came back.
                await navigationService.NavigateToAsync<Navigation.MainViewModel>();
                PanelLoading = false;
                IsEnabled = true;
            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                // HTTP failures show the exception's own message and return to the main screen.
                // Other errors show the generic message and stay on this page.
                await dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
                await navigationService.NavigateToAsync<Navigation.MainViewModel>();
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                PanelLoading = false;
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Handles a tap on a service. It resets the reasons, establishments, days and hours below
        /// it, then either shows the secondary services or loads the reasons for this service.
        /// </summary>
        private async void SeleccionarServicio(ServicioResponse servicioResponse)
        {
            try
            {
                // Clearing the reasons first makes the Count check at the end reflect only this
                // service's reasons.
                MotivosServicio.Clear();
                ServicioSeleccionado = servicioResponse;
                ServicioId = servicioResponse.ServicioId;
                // For these ids PanelCombosServicioIsVisible keeps its current state. For any
                // other id, outside the servicioDiscapacidad branch, it is hidden.
                short[] dxAprobado = { 30, 31, 32 };

                // The servicioDiscapacidad service shows its message and lists its secondary
                // services. No reasons are loaded for it, so MotivosServicio stays empty and the
                // auto-load below does not run.
                if (ServicioId == AppSettings.servicioDiscapacidad)
                {
                    await dialogService.ShowAlertAsync(servicioResponse.Mensaje, "Información", "Aceptar");
                    // Not awaited, since it is async void. The secondary list fills in after this
                    // handler continues.
                    CargarServiciosCalificacion(servicioResponse);
                    PanelCombosServicioIsVisible = true;
                    PanelDiasIsVisible = false;
                    PanelHorasIsVisible = false;
                    EstablecimientosSalud.Clear();
                }
                else
                {
                    if (!dxAprobado.Any(x => x == ServicioId))
                    {
                        PanelCombosServicioIsVisible = false;
                    }
                    PanelDiasIsVisible = false;
                    PanelHorasIsVisible = false;
                    EstablecimientosSalud.Clear();
                    // Awaited, so that the Count check below sees the reasons that were just
                    // loaded.
                    await CargarMotivosPorServicio();
                }

                // With exactly one reason, CargarMotivosPorServicio has already selected it, so
                // the establishments load at once. With several, SeleccionarMotivo starts that
                // load after the user picks one.
                if (MotivosServicio.Count == 1)
                {
                    CargarEstablecimientosSalud(servicioResponse.ServicioId);
                }
            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }
        
        /// <summary>
        /// Handles a tap on a reason. It records the selection, possibly after a confirmation, and
        /// starts loading establishments for the selected service.
        /// </summary>
        private async void SeleccionarMotivo(MotivosResponse motivoResponse)
        {
            try
            {
                IsVisibleRevDocsCalificacion = false;

                // Only an exact name match asks for confirmation. "Si" keeps this reason. "No"
                // swaps in AppSettings.CitaMotivoIdRevDocsCalificacion and shows the panel
                // controlled by IsVisibleRevDocsCalificacion.
                if (motivoResponse.Nombre == "CALIFICACIÓN")
                {
                    bool result = await dialogService.ShowConfirmAsync(AppSettings.MensajeMotivoCalificacion, "Advertencia", "Si", "No");
                    if (result)
                    {
                        MotivoSeleccionado = motivoResponse;
                    }
                    else
                    {
                        MotivoSeleccionado = AppSettings.CitaMotivoIdRevDocsCalificacion;
                        IsVisibleRevDocsCalificacion = true;
                    }

                }
                else
                {
                    MotivoSeleccionado = motivoResponse;
                    // Any other reason shows its Descripcion as the message, with its Nombre as
                    // the dialog title.
                    await dialogService.ShowAlertAsync(motivoResponse.Descripcion, motivoResponse.Nombre, "Aceptar");
                }

                // Establishments are loaded on every path, including after a declined
                // confirmation. This call is not awaited.
                CargarEstablecimientosSalud(ServicioSeleccionado.ServicioId);
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Handles a tap on an establishment. It stores the establishment's id for the hour and
        /// appointment requests and waits for the day list before showing the days panel.
        /// </summary>
        private async void SeleccionarES(EstablecimientoSaludResponse establecimientoSaludResponse)
        {
            try
            {
                EstablecimientoSaludSeleccionado = establecimientoSaludResponse;
                EstablecimientoSaludId = establecimientoSaludResponse.EstablecimientoId;
                await CargarDiasDisponibles(establecimientoSaludResponse.EstablecimientoId);
                PanelDiasIsVisible = true;
                // Hiding the hours here clears the display of any slots left from a previous
                // establishment.
                PanelHorasIsVisible = false;
            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Handles a tap on a day. The hour load is async void and not awaited, so the hours panel
        /// is shown at once and fills in when the request finishes.
        /// </summary>
        private async void SeleccionarDia(DiaDisponibilidadAgenda diaDisponibilidadAgenda)
        {
            try
            {
                string diaSeleccionado = diaDisponibilidadAgenda.FechaString;
                // Failures inside CargarHorasDisponibles are handled by its own catch blocks. The
                // catches here only see errors raised before that call, such as a null FechaString
                // holder.
                CargarHorasDisponibles(diaSeleccionado);
                PanelHorasIsVisible = true;
            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Asks the user to confirm the chosen slot and books it on acceptance. The question text
        /// depends on whether this is a rebooking.
        /// </summary>
        private async void SeleccionarHora(HorarioDisponibleResponse horarioDisponibleResponse)
        {
            try
            {
                string tituloMensaje, mensaje, aceptar, noAceptar;

                if (AppSettings.EsReAgendamiento)
                {
                    tituloMensaje = "Reagendamiento";
                    mensaje = "¿Desea reagendar la cita con los datos seleccionados?";
                }
                else
                {
                    tituloMensaje = "Agendamiento";
                    mensaje = "¿Desea agendar la cita con los datos seleccionados?";
                }
                aceptar = "Aceptar";
                noAceptar = "Cancelar";

                // The dialog is shown through the application's main page. If there is no current
                // application or page, the null-conditional chain gives null and nothing is
                // booked.
                var opcionSeleccionada = Xamarin.Forms.Application.Current?.MainPage?.DisplayAlert(tituloMensaje, mensaje, aceptar, noAceptar);
                if (opcionSeleccionada != null)
                {
                    if (await opcionSeleccionada)
                    {
                        // Not awaited, since AgendarCita is async void. It handles its own errors,
                        // locking and navigation.
                        AgendarCita(horarioDisponibleResponse);
                    }
                }

            }
            catch (ServiceAuthenticationException ex)
            {
                await LogOut();
            }
            catch (HttpRequestException ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }
    }
}
