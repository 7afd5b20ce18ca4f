/*
 * Drives a screen where a doctor books an appointment for a patient found by identity number.
 * SearchAsync checks the number locally, including its check digit through VerificaCedula, and
 * posts it to the server. The returned Codigo picks the next panel: the agenda for a registered
 * patient, or a map for registering a new one. Registration posts the patient's data with a
 * reverse-geocoded address and then opens the agenda. The agenda loads days, then morning and
 * afternoon hours, and AgendarCita books the chosen slot; GuardarCitaAsync posts a separate
 * special appointment built from the last search.
 */
using Newtonsoft.Json;
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Agenda;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.ViewModels.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace dratatia.movil.ViewModels.Cita
{
    /// <summary>
    /// The boolean properties ending in IsVisible work as one set of panel switches.
    /// LimpiarBusqueda, SearchAsync and MostrarAgendaAsync set several of them together, so a new
    /// panel usually has to be switched in all three places.
    /// </summary>
    public class CitaEspecialViewModel : ViewModelBase
    {
        #region
        private string _cedulaBusqueda;
        private PersonaModel _paciente;
        private ObservableCollection<DiaDisponibilidadAgenda> _diasDisponibles;

        private bool _panelHorasIsVisible;
        private string _imagenBuscar;
        private string _imagenPaciente;
        private string _nombrePaciente = string.Empty;
        private ObservableCollection<DisponibilidadSemanal> _disponibilidadSemanal;
        private ObservableCollection<HorarioDisponibleResponse> _horasDisponiblesMatutino;
        private ObservableCollection<HorarioDisponibleResponse> _horasDisponiblesVespertino;
        /// <summary>
        /// Starts as an empty instance rather than null, so a binding that reads
        /// SelectedDisponibilidad before any selection gets an object.
        /// </summary>
        private DisponibilidadSemanal _selectedDisponibilidad = new DisponibilidadSemanal();

        private bool _mostrarInfoAdicional;
        /// <summary>
        /// Holds the last search result. GuardarCitaAsync later reads the patient's PersonaId and
        /// the first existing appointment from it, so a search must have succeeded first.
        /// </summary>
        private BusquedaResponse busquedaResponse;
        private MedicoInfoModel _medico;

        private Usuario _usuario;
        /// <summary>
        /// Ciudad and Calle are filled by ObtenerDetalleDireccion and copied into the registration
        /// request. They raise no change notification, unlike the bound properties below.
        /// </summary>
        public string Ciudad { get; set; }
        public string Calle { get; set; }
        #endregion

        #region PROPIEDADES
        /// <summary>
        /// Read once in the constructor from stored settings; AgendarCita sends its UsuarioId as
        /// the booking doctor's user id.
        /// </summary>
        public Usuario Usuario
        {
            get { return _usuario; }
            set { _usuario = value; }
        }

        /// <summary>
        /// Each of these three wrappers gets a single not-empty rule in the constructor, with the
        /// message "Campo requerido".
        /// </summary>
        private Validations.ValidatableObject<string> _referencia;
        private Validations.ValidatableObject<string> _contacto;
        private Validations.ValidatableObject<string> _telefono;
        private string _observacion;
        private bool _busquedaIsVisible;
        private bool _datosIsVisible;
        private bool _datosPacienteRegIsVisible;
        private bool _registroIsVisible;
        private bool _agendaIsVisible;
        private bool _seleccionarPacienteIsVisible;
        private bool _irUbicacionIsVisible;
        private bool _mapaIsVisible;
        /// <summary>
        /// Latitud and Longitud keep the last map position passed to ObtenerDetalleDireccion, as
        /// text produced by double.ToString() under the current culture.
        /// </summary>
        private string _latitud;
        private string _longitud;

        /// <summary>
        /// SearchAsync writes the trimmed value back here, so the bound entry shows the number
        /// without surrounding spaces.
        /// </summary>
        public string CedulaBusqueda
        {
            get { return _cedulaBusqueda; }
            set { _cedulaBusqueda = value; OnPropertyChanged("CedulaBusqueda"); }
        }
        public string ImagenBuscar
        {
            get { return _imagenBuscar; }
            set { _imagenBuscar = value; OnPropertyChanged("ImagenBuscar"); }
        }
        public string ImagenPaciente
        {
            get { return _imagenPaciente; }
            set { _imagenPaciente = value; OnPropertyChanged("ImagenPaciente"); }
        }
        public string NombrePaciente
        {
            get { return _nombrePaciente; }
            set { _nombrePaciente = value; OnPropertyChanged("NombrePaciente"); }
        }

        public MedicoInfoModel Medico
        {
            get { return _medico; }
            set { _medico = value; OnPropertyChanged("Medico"); }
        }

        public bool MapaIsVisible
        {
            get { return _mapaIsVisible; }
            set { _mapaIsVisible = value; OnPropertyChanged("MapaIsVisible"); }
        }

        public PersonaModel Paciente
        {
            get { return _paciente; }
            set { _paciente = value; OnPropertyChanged("Paciente"); }
        }
        /// <summary>
        /// Entries here carry only FechaString, the server's date text, which SeleccionarDia passes
        /// on unchanged when loading hours.
        /// </summary>
        public ObservableCollection<DiaDisponibilidadAgenda> DiasDisponibles
        {
            get { return _diasDisponibles; }
            set { _diasDisponibles = value; OnPropertyChanged("DiasDisponibles"); }
        }
        public string Latitud
        {
            get { return _latitud; }
            set { _latitud = value; OnPropertyChanged("Latitud"); }
        }
        public string Longitud
        {
            get { return _longitud; }
            set { _longitud = value; OnPropertyChanged("Longitud"); }
        }
        public bool PanelHorasIsVisible
        {
            get { return _panelHorasIsVisible; }
            set { _panelHorasIsVisible = value; OnPropertyChanged("PanelHorasIsVisible"); }
        }

        public ObservableCollection<DisponibilidadSemanal> Disponibilidad
        {
            get { return _disponibilidadSemanal; }
            set { _disponibilidadSemanal = value; OnPropertyChanged("Disponibilidad"); }
        }
        /// <summary>
        /// Hours are split between the two lists by TipoHorario in CargarHorasDisponibles.
        /// </summary>
        public ObservableCollection<HorarioDisponibleResponse> HorasDisponiblesMatutino
        {
            get { return _horasDisponiblesMatutino; }
            set { _horasDisponiblesMatutino = value; OnPropertyChanged("HorasDisponiblesMatutino"); }
        }
        public ObservableCollection<HorarioDisponibleResponse> HorasDisponiblesVespertino
        {
            get { return _horasDisponiblesVespertino; }
            set { _horasDisponiblesVespertino = value; OnPropertyChanged("HorasDisponiblesVespertino"); }
        }
        public DisponibilidadSemanal SelectedDisponibilidad
        {
            get { return _selectedDisponibilidad; }
            set { _selectedDisponibilidad = value; OnPropertyChanged("SelectedDisponibilidad"); }
        }

        public bool MostrarInfoAdicional
        {
            get { return _mostrarInfoAdicional; }
            set { _mostrarInfoAdicional = value; OnPropertyChanged("MostrarInfoAdicional"); }
        }

        public Validations.ValidatableObject<string> Referencia
        {
            get
            {
                return _referencia;
            }
            set
            {
                _referencia = value;
                OnPropertyChanged("Referencia");
            }
        }
        public Validations.ValidatableObject<string> Contacto
        {
            get
            {
                return _contacto;
            }
            set
            {
                _contacto = value;
                OnPropertyChanged("Contacto");
            }
        }
        public Validations.ValidatableObject<string> Telefono
        {
            get
            {
                return _telefono;
            }
            set
            {
                _telefono = value;
                OnPropertyChanged("Telefono");
            }
        }
        public string Observacion
        {
            get { return _observacion; }
            set { _observacion = value; OnPropertyChanged("Observacion"); }
        }

        public bool BusquedaIsVisible
        {
            get { return _busquedaIsVisible; }
            set { _busquedaIsVisible = value; OnPropertyChanged("BusquedaIsVisible"); }
        }
        public bool DatosIsVisible
        {
            get { return _datosIsVisible; }
            set { _datosIsVisible = value; OnPropertyChanged("DatosIsVisible"); }
        }
        public bool DatosPacienteRegIsVisible
        {
            get { return _datosPacienteRegIsVisible; }
            set { _datosPacienteRegIsVisible = value; OnPropertyChanged("DatosPacienteRegIsVisible"); }
        }
        public bool RegistroIsVisible
        {
            get { return _registroIsVisible; }
            set { _registroIsVisible = value; OnPropertyChanged("RegistroIsVisible"); }
        }
        public bool SeleccionarPacienteIsVisible
        {
            get { return _seleccionarPacienteIsVisible; }
            set { _seleccionarPacienteIsVisible = value; OnPropertyChanged("SeleccionarPacienteIsVisible"); }
        }

        public bool IrUbicacionIsVisible
        {
            get { return _irUbicacionIsVisible; }
            set { _irUbicacionIsVisible = value; OnPropertyChanged("IrUbicacionIsVisible"); }
        }
        public bool AgendaIsVisible
        {
            get { return _agendaIsVisible; }
            set { _agendaIsVisible = value; OnPropertyChanged("AgendaIsVisible"); }
        }
        #endregion

        #region URLS
        /// <summary>
        /// Built from AppSettings.BaseURL when the view model is created, so a later change to
        /// BaseURL does not reach an existing instance.
        /// </summary>
        protected readonly string urlBusqueda = AppSettings.BaseURL + "busqueda/buscarPacienteEspecial";
        protected readonly string urlRegistrarPersona = AppSettings.BaseURL + "persona/RegistrarPersonaPorMedico";
        protected readonly string urlCitaEspecial = AppSettings.BaseURL + "cita/especial";
        protected readonly string urlDisponibilidad = AppSettings.BaseURL + "disponibilidad";
        protected readonly string urlDiasDisponibilidad = AppSettings.BaseURL + "disponibilidad/disponibilidadFechas";
        /// <summary>
        /// Same path as urlDisponibilidad; CargarHorasDisponibles uses it with a POST carrying the
        /// date.
        /// </summary>
        protected readonly string urlHorarioDisponible = AppSettings.BaseURL + "disponibilidad";
        protected readonly string urlAgendarCita = AppSettings.BaseURL + "cita";
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Leaves only the search panel visible, so the screen always starts with the
        /// identity-number entry.
        /// </summary>
        public CitaEspecialViewModel()
        {
            ImagenBuscar = "resource://dratatia.movil.Styles.AgendaMedico.busquedaAgen.svg";
            ImagenPaciente = "resource://dratatia.movil.Styles.AgendaMedico.icono_discapacitado.svg";
            IsEnabled = false;

            // The user and doctor models come from stored settings. Medico's
            // EstablecimientoSaludId and ServicioId are reused by every agenda query and by the
            // booking request.
            Usuario = AppSettings.GetModelo<Usuario>();
            _referencia = new Validations.ValidatableObject<string>();
            _contacto = new Validations.ValidatableObject<string>();
            _telefono = new Validations.ValidatableObject<string>();
            _referencia.Validations.Add(new Validations.IsNotNullOrEmptyRule<string> { ValidationMessage = "Campo requerido" });
            _contacto.Validations.Add(new Validations.IsNotNullOrEmptyRule<string> { ValidationMessage = "Campo requerido" });
            _telefono.Validations.Add(new Validations.IsNotNullOrEmptyRule<string> { ValidationMessage = "Campo requerido" });

            Medico = AppSettings.GetModelo<MedicoInfoModel>();
            // The collections are created once and later only cleared and refilled, so the view
            // stays bound to the same instances.
            DiasDisponibles = new ObservableCollection<DiaDisponibilidadAgenda>();
            HorasDisponiblesMatutino = new ObservableCollection<HorarioDisponibleResponse>();
            HorasDisponiblesVespertino = new ObservableCollection<HorarioDisponibleResponse>();
            PanelHorasIsVisible = false;
            BusquedaIsVisible = true;
            DatosIsVisible = false;
            RegistroIsVisible = false;
            MapaIsVisible = false;
            AgendaIsVisible = false;

        }
        #endregion

        #region COMANDOS

        /// <summary>
        /// Each read of these properties creates a new command object, because they are
        /// expression-bodied.
        /// </summary>
        public ICommand SearchCommand => new AsyncCommand(SearchAsync);
        public ICommand IrUbicacionActualCommand => new Command(UbicacionActual);
        /// <summary>
        /// The Position arrives as the command parameter from the view; the view model keeps no
        /// position of its own.
        /// </summary>
        public ICommand RegistrarPacienteCommand => new Command<Position>(RegistrarPacienteAsync);
        public ICommand GuardarCommand => new AsyncCommand(GuardarCitaAsync);

        public ICommand MostrarAgendaCommand => new Command(MostrarAgendaAsync);
        public ICommand SeleccionarDiaCommand => new Command<DiaDisponibilidadAgenda>(SeleccionarDia);
        public ICommand SeleccionarHoraCommand => new Command<HorarioDisponibleResponse>(SeleccionarHora);
        #endregion

        #region METODOS PRIVADOS
        /// <summary>
        /// Validates the identity number, searches for the patient, and opens the panel that
        /// matches the returned Codigo.
        /// </summary>
        private async Task SearchAsync()
        {
            try
            {
                IsEnabled = false;
                // Hides the previous patient's panels before validation, so a rejected number
                // leaves only the search panel.
                LimpiarBusqueda();
                
                // A null CedulaBusqueda throws here and ends in the generic error alert through
                // the catch below.
                CedulaBusqueda = CedulaBusqueda.Trim();

                // Only letters are rejected here; symbols such as '-' pass on and make int.Parse
                // in VerificaCedula throw, which ends in the generic error alert.
                if (CedulaBusqueda.Any(char.IsLetter))
                {
                    await dialogService.ShowAlertAsync("La cédula no puede contener letras", "Alerta", "Aceptar");
                    IsEnabled = true;
                    return;
                }

                // VerificaCedula reads indexes 0 to 9, so this length check is what keeps it
                // inside the array.
                if (CedulaBusqueda.Length != 10)
                {
                    await dialogService.ShowAlertAsync("Longitud incorrecta", "Alerta", "Aceptar");
                    IsEnabled = true;
                    return;
                }
                if (!VerificaCedula(CedulaBusqueda.ToCharArray()))
                {
                    await dialogService.ShowAlertAsync("Cedula Incorrecta", "Alerta", "Aceptar");
                    IsEnabled = true;
                    return;
                }

                if (!string.IsNullOrEmpty(CedulaBusqueda))
                {
                    IsBusy = true;
                    var medi = AppSettings.GetModelo<MedicoInfoModel>();
                    // Addresses are not requested, and EmpAppId scopes the search to the current
                    // application.
                    BusquedaRequest b = new BusquedaRequest { Identificacion = CedulaBusqueda, IncluirDirecciones = false, EmpresaAplicacionId = AppSettings.EmpAppId};

                    busquedaResponse = await requestService.PostAsync<BusquedaRequest, BusquedaResponse>(urlBusqueda, b, AppSettings.Token);

                    IsBusy = false;
                    // A null response and a response with no Paciente are treated alike: the
                    // patient is reported as outside every vulnerable group.
                    if (busquedaResponse != null && busquedaResponse.Paciente != null)
                    {
                        Paciente = busquedaResponse.Paciente;
                        BusquedaIsVisible = false;
                        #region VERIFICACION QUE EL PACIENTE SEA GRIAS O DISCAPACITADO PARA AGENDAR LA CITA A EN EL CASO DE QUE YA SE ENCUENTRE REGISTRADO
                        // Codigo chooses the next step. 0 shows the registered patient's data, 1
                        // opens the map for registration, and 99 blocks registration with an
                        // alert.
                        switch (busquedaResponse.Paciente.Codigo)
                        {
                            case 0: //PACIENTE SE ENCUENTRA REGISTRADO
                                SeleccionarPacienteIsVisible = true;           
                                DatosPacienteRegIsVisible = true;                                
                                break;
                            // The map and registration panels open, and the "Mapa" message is sent
                            // so the page can show the map. The chosen position then comes back
                            // through RegistrarPacienteCommand.
                            case 1:
                                IrUbicacionIsVisible = true;
                                DatosIsVisible = true;
                                DatosPacienteRegIsVisible = false;
                                RegistroIsVisible = true;
                                MapaIsVisible = true;
                                MessagingCenter.Send("CitaEspecialPageSender", "Mapa", true);
                                break;
                            case 99:
                                IrUbicacionIsVisible = false;
                                RegistroIsVisible = false;
                                MapaIsVisible = false;
                                await dialogService.ShowAlertAsync("No se puede registrar a la persona", "Alerta", "Aceptar");
                                break;
                            // Any other Codigo leaves every panel hidden, since BusquedaIsVisible
                            // was already set to false above.
                            default:
                                break;
                        }
                        #endregion
                    }
                    else
                    {
                        await dialogService.ShowAlertAsync("Este paciente no pertenece a ningun  grupo vulnerable, no puede agendarle citas", "Alerta", "Aceptar");
                    }
                    IsEnabled = true;
                }
                else
                {
                    await dialogService.ShowAlertAsync("Cédula requerida", "Alerta", "Aceptar");
                    IsEnabled = true;
                    return;
                }
            }
            catch (ServiceAuthenticationException)
            {
                IsEnabled = true;
                await LogOut();
            }
            catch (Exception e)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Ok");
                IsEnabled = true;
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }
        /// <summary>
        /// Sends the same "Mapa" message that SearchAsync sends for Codigo 1, letting the page show
        /// the map again on request.
        /// </summary>
        private void UbicacionActual()
        {
            MessagingCenter.Send("CitaEspecialPageSender", "Mapa", true);            
        }

        /// <summary>
        /// async void: errors are reported here through alerts, and an expired session logs out.
        /// Paciente must already be set by a search with Codigo 1.
        /// </summary>
        private async void RegistrarPacienteAsync(Position position)
        {
            try
            {
                IsBusy = true;
                // An address that fails validation was already reported by an alert; nothing is
                // registered then.
                if (!await ObtenerDetalleDireccion(position))
                    return;

                // Built only after ObtenerDetalleDireccion, because Ciudad and Calle are filled
                // there. Referencia is sent as an empty string, and the platform and OS version
                // come from Xamarin.Essentials DeviceInfo.
                RegistroUsuarioRequest p = new RegistroUsuarioRequest
                {
                    PrimerNombre = Paciente.PrimerNombre,
                    PrimerApellido = Paciente.PrimerApellido,
                    SegundoNombre = Paciente.SegundoNombre,
                    SegundoApellido = Paciente.SegundoApellido,
                    FechaNacimientoDate = Paciente.FechaNacimientoDate,
                    EstadoCivil = Paciente.EstadoCivil,
                    Identificacion = Paciente.Documento,
                    Latitud = position.Latitude.ToString(),
                    Longitud = position.Longitude.ToString(),
                    Ciudad = Ciudad,
                    Calle = Calle,
                    Nacionalidad = Paciente.Nacionalidad,
                    Sexo = Paciente.SexoNombre,
                    SexoId = Paciente.SexoId,
                    EmpresaAplicacionId = AppSettings.EmpAppId,
                    Referencia = "",
                    sistemaOperativo = DeviceInfo.Platform.ToString(),
                    version = DeviceInfo.VersionString
                };
                // ObtenerDetalleDireccion checked the connection once already; this second check
                // covers a loss during geocoding.
                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }
                Response response = await requestService.PostAsync<RegistroUsuarioRequest, Response>(urlRegistrarPersona, p, AppSettings.Token);
                if (response != null && response.IsSuccess)
                {
                    await dialogService.ShowAlertAsync("Paciente registrado exitosamente", "Información", "Aceptar");
                    // The server's Result becomes the new PersonaId. CargarDiasDisponibles and
                    // AgendarCita send that id, so the agenda only opens after it is set.
                    Paciente.PersonaId = Convert.ToInt64(response.Result);                
                    MostrarAgendaAsync();
                }
                else
                {
                    await dialogService.ShowAlertAsync("Paciente no se registró", "Error", "Aceptar"); 
                }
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
                IsBusy = false;
            }
        }

        /// <summary>
        /// Errors raised inside CargarHorasDisponibles are handled by its own catch blocks, not by
        /// these, because it is an async void call.
        /// </summary>
        private async void SeleccionarDia(DiaDisponibilidadAgenda diaDisponibilidadAgenda)
        {
            try
            {
                var diaSeleccionado = diaDisponibilidadAgenda.FechaString;
                // Not awaited, so the hours panel becomes visible at once and fills as the
                // response arrives.
                CargarHorasDisponibles(diaSeleccionado);
                PanelHorasIsVisible = true;                
            }
            catch (ServiceAuthenticationException)
            {
                await LogOut();

            }
            catch (HttpRequestException)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception e)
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
        /// Replaces DiasDisponibles with the dates the server reports for this establishment,
        /// service, patient and the doctor channel.
        /// </summary>
        private async void CargarDiasDisponibles(long establecimientoSaludId, short servicioId)
        {
            try
            {
                IsBusy = true;
                // Cleared before the connection check, so the list stays empty when there is no
                // connection.
                DiasDisponibles.Clear();
                var parametros = new Dictionary<string, string>()
                {
                    {"establecimientoId",  establecimientoSaludId.ToString()},
                    {"servicioId", servicioId.ToString()},
                    {"personaId", Paciente.PersonaId.ToString()},
                    {"canalId", AppSettings.CanalMedico.ToString()}
                };
                // On no connection the method returns early; the finally block still clears
                // IsBusy.
                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }
                // Each returned string becomes one day entry. A null list would throw in foreach
                // and end in the generic error alert.
                foreach (var item in await requestService.GetAsync<List<string>>(urlDiasDisponibilidad, parametros, AppSettings.Token))
                {
                    DiasDisponibles.Add(new DiaDisponibilidadAgenda
                    {
                        FechaString = item,
                    });
                }
                IsBusy = false;
            }
            catch (ServiceAuthenticationException)
            {
                await LogOut();
            }
            catch (HttpRequestException)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception e)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                IsBusy = false;
            }
        }

       

        /// <summary>
        /// Clears both hour lists and refills them with the slots the server returns for the given
        /// date.
        /// </summary>
        private async void CargarHorasDisponibles(string fecha)
        {
            try
            {
                IsBusy = true;
                HorasDisponiblesMatutino.Clear();
                HorasDisponiblesVespertino.Clear();
                // Hora is sent empty because the request asks for every slot of the date, not one
                // time.
                var json = new HorarioDisponibleRequest
                {
                    EstablecimientoSaludId = Medico.EstablecimientoSaludId,
                    ServicioId = Medico.ServicioId,
                    PacienteId = Paciente.PersonaId,
                    Fecha = fecha,
                    Hora = "",
                    CanalId = AppSettings.CanalMedico
                };
                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }
                foreach (var item in await requestService.PostAsync<HorarioDisponibleRequest, List<HorarioDisponibleResponse>>(urlHorarioDisponible, json, AppSettings.Token))
                {
                    // Only an exact "Mañana" goes to the morning list; any other value, including
                    // null, goes to the afternoon list.
                    if (item.TipoHorario == "Mañana")
                    {
                        HorasDisponiblesMatutino.Add(item);
                    }
                    else
                    {
                        HorasDisponiblesVespertino.Add(item);
                    }
                }
                IsBusy = false;
            }
            catch (ServiceAuthenticationException)
            {
                await LogOut();
            }
            catch (HttpRequestException)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception e)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                IsBusy = false;
            }
        }
        /// <summary>
        /// Asks for confirmation and books the chosen slot only when the user accepts.
        /// </summary>
        private async void SeleccionarHora(HorarioDisponibleResponse horarioDisponibleResponse)
        {
            try
            {
                var titulo = "Agendamiento";
                var mensaje = "¿Desea agendar la cita con los datos seleccionados?";
                var aceptar = "Aceptar";
                var cancelar = "Cancelar";
                // With no current application or main page the answer is null, and nothing is
                // booked.
                var answer = Application.Current?.MainPage?.DisplayAlert(titulo, mensaje, aceptar, cancelar);
                if (answer != null)
                {
                    if (await answer)
                    {
                        // AgendarCita is async void and handles its own errors, so this call
                        // returns once the booking reaches its first await.
                        AgendarCita(horarioDisponibleResponse);
                    }
                }
            }
            catch (ServiceAuthenticationException)
            {
                await LogOut();
            }
            catch (HttpRequestException)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            catch (Exception e)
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
        /// Performs no awaits: it either navigates away or shows the in-page agenda and starts
        /// loading days.
        /// </summary>
        private void MostrarAgendaAsync()
        {
            // Users in the referral-scheduler role get the general agenda screen. The patient's id
            // and full name are handed over through AppSettings, since the navigation call passes
            // no parameters.
            if (AppSettings.RolId == AppSettings.RolMedicoAgendadorReferencia)
            {
                AppSettings.PacienteId = Paciente.PersonaId;
                AppSettings.Paciente = Paciente.NombreCompleto;
                // The navigation task is not awaited, so this method returns before the page
                // changes.
                navigationService.NavigateToAsync<AgendaUserViewModel>();
            }
            else
            {
                BusquedaIsVisible = false;
                DatosIsVisible = false;
                DatosPacienteRegIsVisible = false;
                RegistroIsVisible = false;
                AgendaIsVisible = true;
                // The day list is loaded for the doctor's own establishment and service, not from
                // the search response.
                CargarDiasDisponibles(Medico.EstablecimientoSaludId, Medico.ServicioId);
            }
        }

        /// <summary>
        /// Books the chosen slot for the patient, or rebooks it when AppSettings marks a
        /// rescheduling, then returns to the main screen.
        /// </summary>
        private async void AgendarCita(HorarioDisponibleResponse horarioDisponibleResponse)
        {
            try
            {
                IsBusy = true;
                IsEnabled = false;
                long personaCitaId = 0;
                // Keeps hours and minutes only. "08:30:00" becomes "08:30" and FechaHora becomes
                // the slot's Fecha, a space, then "08:30". A Hora with no ':' throws at aux[1] and
                // ends in the generic alert.
                var aux = horarioDisponibleResponse.Hora.Split(':').ToList();
                string nuevaHora = aux[0] + ":" + aux[1];
                string fecha = horarioDisponibleResponse.Fecha + " " + nuevaHora;
                // When rescheduling, the CitaId of the stored history entry is sent as
                // PersonaCitaId; otherwise 0 is sent.
                if (AppSettings.EsReAgendamiento)
                {
                    var citaSeleccionada = AppSettings.GetModelo<CitaHistorialResponse>();
                    personaCitaId = citaSeleccionada.CitaId;
                }
                // PersonaId and PacienteId both carry the patient's id. Convert.ToInt16 and
                // Convert.ToInt32 below throw OverflowException when the doctor's ids are out of
                // range, which the generic catch reports.
                var json = new CitaRequest
                {
                    ConsultorioId = horarioDisponibleResponse.ConsultorioId,
                    PersonaId = Paciente.PersonaId,
                    PacienteId = Paciente.PersonaId,
                    FechaHora = fecha,
                    Duracion = horarioDisponibleResponse.Duracion,
                    CitaPrioridadId = horarioDisponibleResponse.CitaPrioridadId,
                    CitaTipoEntregaId = horarioDisponibleResponse.CitaTipoEntregaId,
                    HorarioAtencionCitaTipoEntregaServId = horarioDisponibleResponse.HorarioAtencionCitaTipoEntregaServId,
                    CitaCondTipoEntrJrqServId = horarioDisponibleResponse.CitaCondTipoEntrJrqServId,
                    ServicioId = Convert.ToInt16(Medico.ServicioId),
                    EstablecimientoSaludId = Convert.ToInt32(Medico.EstablecimientoSaludId),
                    PersonaCitaId = personaCitaId,
                    CanalId = AppSettings.CanalMedico,
                    EsMedico = true,
                    MarcarCita = true,
                    UsuarioMedicoId = Usuario.UsuarioId
                };
                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }
                var responseAgendar = await requestService.PostAsync<CitaRequest, CitaResponse>(urlAgendarCita, json, AppSettings.Token);
                if (responseAgendar != null)
                {
                    // The server's message is shown with a title chosen by whether this is a first
                    // booking or a rescheduling.
                    if (!AppSettings.EsReAgendamiento)
                    {
                        await dialogService.ShowAlertAsync(responseAgendar.Mensaje, "Agendamiento", "Aceptar");
                    }
                    else
                    {
                        await dialogService.ShowAlertAsync(responseAgendar.Mensaje, "Reagendamiento", "Aceptar");
                    }
                }
                // Navigation happens whether or not a response came back, so a null response
                // leaves the page with no alert.
                await navigationService.NavigateToAsync<MainViewModel>();

                IsBusy = false;
                IsEnabled = true;
            }
            catch (ServiceAuthenticationException)
            {
                await LogOut();
            }
            catch (HttpRequestException)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
                await navigationService.NavigateToAsync<MainViewModel>();
            }
            catch (Exception e)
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
        /// Posts a special appointment for the last searched patient in the doctor's establishment,
        /// service and consultation room, after a confirmation dialog.
        /// </summary>
        private async Task GuardarCitaAsync()
        {
            try
            {
                // ValidaDatosAdicionales returns true, so the confirmation dialog is the only gate
                // before the request.
                if (ValidaDatosAdicionales())
                {
                    if (await dialogService.ShowConfirmAsync("Desea continuar?", "Confirmación", "Aceptar", "Cancelar"))
                    {
                        IsBusy = true;
                        IsEnabled = false;
                        var med = AppSettings.GetModelo<MedicoInfoModel>();
                        long personaCitaExistente = 0;
                        // When the search returned existing appointments, the first one's
                        // IdCitaPaciente is sent; otherwise 0.
                        if (busquedaResponse != null && busquedaResponse.Citas != null && busquedaResponse.Citas.Count > 0)
                        {
                            personaCitaExistente = busquedaResponse.Citas.FirstOrDefault().IdCitaPaciente;
                        }
                        CitaDomiciliariaModel json = new CitaDomiciliariaModel
                        {
                            PersonaId = busquedaResponse.Paciente.PersonaId,
                            EstablecimientoSaludId = med.EstablecimientoSaludId,
                            ServicioId = med.ServicioId,
                            ConsultorioId = med.ConsultorioId,
                            PersonaCitaExistenteId = personaCitaExistente,
                            CanalId = AppSettings.Canal
                        };

                        // Uses the medical model read just above from settings, not the Medico
                        // property, together with AppSettings.Canal.
                        var respueta = await requestService.PostAsync<CitaDomiciliariaModel, CitaResponse>(urlCitaEspecial, json, AppSettings.Token);
                        IsBusy = false;
                        IsEnabled = true;
                        await dialogService.ShowAlertAsync(respueta.Mensaje, "Informacion", "Ok");
                        // Navigates back only when the server assigns a nonzero CitaId; otherwise
                        // the user stays here after reading the message.
                        if (respueta != null && respueta.CitaId != 0)
                        {
                            await navigationService.NavigateBackAsync();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Ok");
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }
        #endregion
        #region METODOS PUBLICOS
        /// <summary>
        /// Check-digit test over ten digits. Digits at even indexes are doubled, minus 9 when above
        /// 9; digits at odd indexes up to 7 are added unchanged. The last digit must equal 10 minus
        /// the total mod 10, or 0 when the total is a multiple of 10. A non-digit character makes
        /// int.Parse throw.
        /// </summary>
        public static bool VerificaCedula(char[] validarCedula)
        {
            int suma = 0;
            int tot = 0;
            int par = 0;
            int verificador;
            // Indexes 0, 2, 4, 6, 8. For "123456789" these digits 1, 3, 5, 7, 9 double to 2, 6,
            // 10, 14, 18 and reduce to 2, 6, 1, 5, 9, which sum to 23.
            for (int i = 0; i < 9; i += 2)
            {
                tot = 2 * int.Parse(validarCedula[i].ToString());
                if (tot > 9)
                {
                    tot -= 9;
                }
                suma += tot;
            }
            // Indexes 1, 3, 5, 7. For the same digits this adds 2, 4, 6, 8, giving 20.
            for (int i = 1; i < 9; i += 2)
            {
                par += int.Parse(validarCedula[i].ToString());
            }
            tot = suma + par;
            // In the example the total is 43, so 43 mod 10 is 3 and the expected digit is 7.
            // "1234567897" passes and "1234567890" does not.
            if (tot % 10 != 0)
            {
                verificador = 10 - tot % 10;
            }
            else
            {
                verificador = 0;
            }
            if (verificador == int.Parse(validarCedula[9].ToString()))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region METODOS PRIVADOS
        /// <summary>
        /// Always returns true, so GuardarCitaAsync goes straight to the confirmation dialog.
        /// </summary>
        private bool ValidaDatosAdicionales()
        {
            return true;
        }
        /// <summary>
        /// Fills Latitud, Longitud, Calle and Ciudad from the position. Returns true only with a
        /// connection, a country of "ECUADOR" in any letter case, and a non-null city and street;
        /// each rejection shows its own alert.
        /// </summary>
        private async Task<bool> ObtenerDetalleDireccion(Position position)
        {
            try
            {
                bool valido = false;

                if (UtilCrossPlataform.VerificarConexion())
                {
                    Latitud = position.Latitude.ToString();
                    Longitud = position.Longitude.ToString();
                    //GET DATOS DE DIRECCIÓN
                    DetalleDireccion detalleDireccion = await UtilCrossPlataform.ReverseGeoCoding(position.Latitude, position.Longitude);
                    Calle = detalleDireccion.Direccion;
                    Ciudad = detalleDireccion.Ciudad;

                    // A null Pais throws here and the catch returns false after the generic alert.
                    if (detalleDireccion.Pais.ToUpper() == "ECUADOR")
                    {
                        // Only null is rejected; an empty city or street counts as valid.
                        if (Ciudad != null && Calle != null)
                        {
                            valido = true;
                        }
                        else
                        {
                            await dialogService.ShowAlertAsync("Dirección incorrecta.", "Alerta", "Aceptar");
                            valido = false;
                        }
                    }
                    else
                    {
                        await dialogService.ShowAlertAsync("Registro solo válido para ECUADOR.", "Alerta", "Aceptar");
                        valido = false;
                    }
                }
                else
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    valido = false;
                }
                return valido;
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
                return false;
            }
        }
        /// <summary>
        /// Resets the panels before each search, so none of the previous patient's stays visible.
        /// </summary>
        private void LimpiarBusqueda()
        {
            // Only visibility flags are reset; Paciente and the stored search response keep their
            // values until a later search returns a patient.
            BusquedaIsVisible = true;
            DatosIsVisible = false;
            RegistroIsVisible = false;
            AgendaIsVisible = false;
            SeleccionarPacienteIsVisible = false;
            IrUbicacionIsVisible = false;
            MapaIsVisible = false;
            DatosPacienteRegIsVisible = false;
        }
        #endregion
    }
}
