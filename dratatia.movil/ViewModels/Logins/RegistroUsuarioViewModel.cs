/*
 * Drives a two-panel user sign-up. A national ID is checked for length and check digit, looked up
 * on the civil registry endpoint, and the returned names, birth date and status fill bound
 * properties. An address comes from Places autocomplete or a map position, each reverse-geocoded
 * into street and city, and the device location can also set the selected pin. ContinuarRegistro
 * opens the data panel only after a successful lookup and a position inside Ecuador.
 * RegistrarUsuario then checks birth date, email, phone, password and policy acceptance, posts the
 * request, sends a welcome notification and logs out. Map updates reach the page through
 * MessagingCenter under the sender "RegistroUsuarioPageSender".
 */
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.GoogleMaps;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.Views.Logins;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using static dratatia.movil.Models.Enumerations;

namespace dratatia.movil.ViewModels.Logins
{
    public class RegistroUsuarioViewModel : ViewModelBase
    {
        /// <summary>
        /// The registry lookup posts to the general base URL, while registration and the
        /// notification call post to the authentication endpoint; all three are fixed when the
        /// instance is built.
        /// </summary>
        protected readonly string urlBuscarPorRegistroCivil = AppSettings.BaseURL + "persona";
        protected readonly string urlRegistroUsuario = AppSettings.AuthenticationEndPoint + "usuario/registroUsuario";
        protected readonly string urlNotificacionCorreo = AppSettings.AuthenticationEndPoint + "authenticate/envioNotificacion";

        #region Private Members
        /// <summary>
        /// Backing list for the autocomplete results; each non-empty search replaces it as a whole
        /// rather than editing it in place.
        /// </summary>
        private ObservableCollection<GooglePlaceAutoCompletePrediction> _places;
        /// <summary>
        /// Each view model builds its own Google Maps client, and both the address search and the
        /// place-detail lookup go through it.
        /// </summary>
        private readonly IGoogleMapsApiService googleMapsApi = new GoogleMapsApiService();
        private string _cedulaBusqueda, _nombreCompleto, _nombreCorto, _primerNombre, _segundoNombre, _primerApellido, _segundoApellido;
        private DateTime _fechaNacimiento;
        private string _fechaNacimientoFormat, _estadoCivil, _contrasena, _contrasenaConfirmar, _identificacion, _nacionalidad, _sexo;
        private string _btnFechaValidacion, _direccion, _direccionResultado, _latitud, _longitud, _email, _telefono;
        /// <summary>
        /// Visibility and enablement flags. PanelBusqueda and PanelDatos are always switched as a
        /// pair by the constructor, ContinuarRegistro and Regresar, so one panel shows at a time.
        /// </summary>
        private bool _resultadoLugaresIsVisible, _mapaIsVisible, _mapaIsEnabled, _panelBusqueda, _panelDatos, _personaEncontrada, _panelLoading, _esHabilitado, _fechaNacimientoIsVisible;
        private Pin _selectedLocation;
        private string _referencia;
        #endregion

        #region Public Members
        /// <summary>
        /// Ciudad and Calle raise no change notification. The address lookups fill them and
        /// RegistrarUsuario sends them, while the page is shown the combined DireccionResultado.
        /// </summary>
        public string Ciudad { get; set; }
        public string Calle { get; set; }
        /// <summary>
        /// Set through AceptarPoliticaCommand; RegistrarUsuario refuses to post while it is false
        /// and sends the value as AceptaCondEnvio.
        /// </summary>
        public bool PoliticaAceptada { get; set; } = false;
        /// <summary>
        /// Stays at DateTime.MinValue until a lookup succeeds, so neither date check can match a
        /// real picked date before then. A later failed lookup does not clear it.
        /// </summary>
        public DateTime FechaNacimientoRegistroCivil { get; set; }
        public string CedulaBusqueda
        {
            get { return _cedulaBusqueda; }
            set { _cedulaBusqueda = value; OnPropertyChanged(nameof(CedulaBusqueda)); }
        }
        public bool PanelLoading
        {
            get { return _panelLoading; }
            set { _panelLoading = value; OnPropertyChanged(nameof(PanelLoading)); }
        }
        public bool EsHabilitado
        {
            get { return _esHabilitado; }
            set { _esHabilitado = value; OnPropertyChanged(nameof(EsHabilitado)); }
        }
        public bool FechaNacimientoIsVisible
        {
            get { return _fechaNacimientoIsVisible; }
            set { _fechaNacimientoIsVisible = value; OnPropertyChanged(nameof(FechaNacimientoIsVisible)); }
        }
        public bool PersonaEncontrada
        {
            get { return _personaEncontrada; }
            set { _personaEncontrada = value; OnPropertyChanged(nameof(PersonaEncontrada)); }
        }
        public string NombreCompleto
        {
            get { return _nombreCompleto; }
            set { _nombreCompleto = value; OnPropertyChanged(nameof(NombreCompleto)); }
        }
        public string NombreCorto
        {
            get { return _nombreCorto; }
            set { _nombreCorto = value; OnPropertyChanged(nameof(NombreCorto)); }
        }
        public string PrimerNombre
        {
            get { return _primerNombre; }
            set { _primerNombre = value; OnPropertyChanged(nameof(PrimerNombre)); }
        }
        public string SegundoNombre
        {
            get { return _segundoNombre; }
            set { _segundoNombre = value; OnPropertyChanged(nameof(SegundoNombre)); }
        }
        public string PrimerApellido
        {
            get { return _primerApellido; }
            set { _primerApellido = value; OnPropertyChanged(nameof(PrimerApellido)); }
        }
        public string SegundoApellido
        {
            get { return _segundoApellido; }
            set { _segundoApellido = value; OnPropertyChanged(nameof(SegundoApellido)); }
        }
        public DateTime FechaNacimiento
        {
            get { return _fechaNacimiento; }
            set { _fechaNacimiento = value; OnPropertyChanged(nameof(FechaNacimiento)); }
        }
        public string FechaNacimientoFormat
        {
            get { return _fechaNacimientoFormat; }
            set { _fechaNacimientoFormat = value; OnPropertyChanged(nameof(FechaNacimientoFormat)); }
        }
        public string EstadoCivil
        {
            get { return _estadoCivil; }
            set { _estadoCivil = value; OnPropertyChanged(nameof(EstadoCivil)); }
        }
        public string Contrasena
        {
            get { return _contrasena; }
            set { _contrasena = value; OnPropertyChanged(nameof(Contrasena)); }
        }
        public string ContrasenaConfirmar
        {
            get { return _contrasenaConfirmar; }
            set { _contrasenaConfirmar = value; OnPropertyChanged(nameof(ContrasenaConfirmar)); }
        }
        public string Identificacion
        {
            get { return _identificacion; }
            set { _identificacion = value; OnPropertyChanged(nameof(Identificacion)); }
        }
        public string Nacionalidad
        {
            get { return _nacionalidad; }
            set { _nacionalidad = value; OnPropertyChanged(nameof(Nacionalidad)); }
        }
        public string Sexo
        {
            get { return _sexo; }
            set { _sexo = value; OnPropertyChanged(nameof(Sexo)); }
        }
        public string BtnFechaValidacion
        {
            get { return _btnFechaValidacion; }
            set { _btnFechaValidacion = value; OnPropertyChanged(nameof(BtnFechaValidacion)); }
        }
        /// <summary>
        /// Typing in the address drives the autocomplete search from this setter.
        /// </summary>
        public string Direccion
        {
            get { return _direccion; }
            set
            {
                _direccion = value;
                OnPropertyChanged(nameof(Direccion));

                // Under three characters the result list is hidden and the map shown. The lookup
                // rejections that set Direccion to string.Empty also take this branch.
                if (_direccion.Length < 3)
                {
                    ResultadoLugaresIsVisible = false;
                    MapaIsVisible = true;
                }

                // Only more than three characters start a search, so exactly three changes
                // nothing. Example: "Av." does nothing, while "Av. " starts a search. Each further
                // change launches another unawaited search through the command.
                if (_direccion.Length > 3)
                {
                    BuscarDireccionCommand.Execute(_direccion);
                }
            }
        }
        public string DireccionResultado
        {
            get { return _direccionResultado; }
            set { _direccionResultado = value; OnPropertyChanged(nameof(DireccionResultado)); }
        }
        public string Latitud
        {
            get { return _latitud; }
            set { _latitud = value; OnPropertyChanged(nameof(Latitud)); }
        }
        public string Longitud
        {
            get { return _longitud; }
            set { _longitud = value; OnPropertyChanged(nameof(Longitud)); }
        }
        public string Email
        {
            get { return _email; }
            set { _email = value; OnPropertyChanged(nameof(Email)); }
        }
        public string Telefono
        {
            get { return _telefono; }
            set { _telefono = value; OnPropertyChanged(nameof(Telefono)); }
        }
        public string Referencia
        {
            get { return _referencia; }
            set { _referencia = value; OnPropertyChanged(nameof(Referencia)); }
        }
        /// <summary>
        /// Ignores null and the current instance, so the pin can be replaced but never cleared
        /// through this setter; the constructor's null assignment leaves the field at its default.
        /// </summary>
        public Pin SelectedLocation
        {
            get { return _selectedLocation; }
            set
            {
                if (_selectedLocation != value && value != null)
                {
                    _selectedLocation = value;
                    OnPropertyChanged(nameof(SelectedLocation));
                }
            }
        }

        #endregion

        #region ObservableCollection

        /// <summary>
        /// Raises the change for the whole list, since searches swap in a new collection instead of
        /// adding to the old one.
        /// </summary>
        public ObservableCollection<GooglePlaceAutoCompletePrediction> Places
        {
            get { return _places; }
            set { _places = value; OnPropertyChanged("Places"); }
        }

        #endregion

        #region Opciones
        /// <summary>
        /// ResultadoLugaresIsVisible and MapaIsVisible are flipped together by the address methods:
        /// a non-empty search shows results and hides the map, and a chosen or resolved address
        /// does the reverse.
        /// </summary>
        public bool ResultadoLugaresIsVisible
        {
            get { return _resultadoLugaresIsVisible; }
            set { _resultadoLugaresIsVisible = value; OnPropertyChanged("ResultadoLugaresIsVisible"); }
        }
        public bool MapaIsVisible
        {
            get { return _mapaIsVisible; }
            set { _mapaIsVisible = value; OnPropertyChanged("MapaIsVisible"); }
        }
        /// <summary>
        /// Rises as each ID check passes and falls on any rejection. After the registry reply it
        /// decides whether the "Mapa" message is sent.
        /// </summary>
        public bool MapaIsEnabled
        {
            get { return _mapaIsEnabled; }
            set { _mapaIsEnabled = value; OnPropertyChanged("MapaIsEnabled"); }
        }
        public bool PanelBusqueda
        {
            get { return _panelBusqueda; }
            set { _panelBusqueda = value; OnPropertyChanged("PanelBusqueda"); }
        }
        public bool PanelDatos
        {
            get { return _panelDatos; }
            set { _panelDatos = value; OnPropertyChanged(nameof(PanelDatos)); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Starts on the search panel, with the data panel, result list and calendar hidden. The
        /// map is visible but disabled, and the date button shows its placeholder until
        /// ValidarFechaNacimiento replaces it.
        /// </summary>
        public RegistroUsuarioViewModel()
        {
            PanelBusqueda = true;
            PanelDatos = false;
            ResultadoLugaresIsVisible = false;
            MapaIsVisible = true;
            PanelLoading = false;
            EsHabilitado = true;
            PoliticaAceptada = false;
            FechaNacimientoIsVisible = false;
            BtnFechaValidacion = "DD/MM/YYYY";
            MapaIsEnabled = false;
            Referencia = "Registro";
            // Today's date at midnight. The date checks reject it unless the user changes it to
            // the registry date.
            FechaNacimiento = DateTime.Now.Date;
            SelectedLocation = null;
        }
        #endregion

        #region Commands

        /// <summary>
        /// Each command getter builds a new Command on every read, so nothing is cached, and none
        /// supplies a CanExecute delegate.
        /// </summary>
        public ICommand BuscarCedulaCommand
        {
            get
            {
                return new Command(BuscarDatosPorRegistroCivil);
            }
        }

        /// <summary>
        /// Takes the map position chosen on the page as its parameter and hands it to
        /// ContinuarRegistro.
        /// </summary>
        public ICommand ContinuarRegistroCommand
        {
            get
            {
                return new Command<Position>(ContinuarRegistro);
            }
        }

        public ICommand RegresarCommand
        {
            get
            {
                return new Command(Regresar);
            }
        }

        public ICommand RegistrarUsuarioCommand
        {
            get
            {
                return new Command(RegistrarUsuario);
            }
        }

        /// <summary>
        /// The Direccion setter also executes this command directly, once per change beyond three
        /// characters.
        /// </summary>
        public ICommand BuscarDireccionCommand
        {
            get
            {
                return new Command<string>(BuscarDireccionApiGoogle);
            }
        }

        public ICommand SeleccionarDireccionCommand
        {
            get
            {
                return new Command<GooglePlaceAutoCompletePrediction>(SeleccionarDireccion);
            }
        }

        /// <summary>
        /// Receives the acceptance state as a bool and stores it in PoliticaAceptada.
        /// </summary>
        public ICommand AceptarPoliticaCommand
        {
            get
            {
                return new Command<bool>(AceptarPolitica);
            }
        }      

        public ICommand CondicionesUsoCommand
        {
            get
            {
                return new Command(CondicionesUso);
            }
        }

        public ICommand ValidarFechaNacimientoCommand
        {
            get
            {
                return new Command(ValidarFechaNacimiento);
            }
        }

        public ICommand AbrirCalendarioCommand
        {
            get
            {
                return new Command(AbrirCalendario);
            }
        }

        public ICommand CerrarCalendarioCommand
        {
            get
            {
                return new Command(CerrarCalendario);
            }
        }

        public ICommand IrUbicacionActualCommand
        {
            get
            {
                return new Command(IrUbicacionActual);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Hides the date picker without validating; the picked date stays in FechaNacimiento for
        /// RegistrarUsuario to check.
        /// </summary>
        private async void CerrarCalendario()
        {
            try
            {
                FechaNacimientoIsVisible = false;
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Shows the date picker. ValidarFechaNacimiento on a match, or CerrarCalendario, hides it
        /// again.
        /// </summary>
        private async void AbrirCalendario()
        {
            try
            {
                FechaNacimientoIsVisible = true;
            }
            catch (Exception fe)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Accepts the picked birth date only when it equals the registry one. On a match the
        /// button text shows the date and the picker closes.
        /// </summary>
        private async void ValidarFechaNacimiento()
        {
            try
            {
                // DateTime equality compares ticks, time of day included. A mismatch keeps the
                // picker open for another try.
                if (FechaNacimiento != FechaNacimientoRegistroCivil)
                {
                    await dialogService.ShowAlertAsync("La fecha de nacimiento no coincide con el Registro Civil. Por favor, ingrese la fecha correcta de su nacimiento.", "Alerta", "Aceptar");
                    return;
                }

                // ToShortDateString follows the device culture, so the text that replaces the
                // "DD/MM/YYYY" placeholder may use a different order.
                BtnFechaValidacion = FechaNacimiento.ToShortDateString();

                FechaNacimientoIsVisible = false;
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Navigates to the terms-of-use screen through the navigation service.
        /// </summary>
        private async void CondicionesUso()
        {
            try
            {
                await navigationService.NavigateToAsync<TerminosUsoViewModel>();
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        private void AceptarPolitica(bool valor)
        {
            try
            {
                PoliticaAceptada = valor;
            }
            catch (Exception)
            {
                dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Gate from the search panel to the data panel. The registry lookup, location permission,
        /// and an Ecuadorian street and city for the position are checked in that order, and any
        /// failure returns with the search panel still showing.
        /// </summary>
        private async void ContinuarRegistro(Position position)
        {
            try
            {
                // NombreCompleto is filled only by a successful registry lookup and is cleared by
                // every rejected one, so this stands for "a person was found".
                if (NombreCompleto == String.Empty || NombreCompleto == null)
                {
                    await dialogService.ShowAlertAsync("Busque su cédula para continuar", "Alerta", "Aceptar");
                    return;
                }

                // A refusal returns without an alert of its own; any explanation is left to the
                // permission helper.
                bool permisoObtenido = await UtilCrossPlataform.ValidarPermisoConfiguracion(Plugin.Permissions.Abstractions.Permission.Location);

                if (permisoObtenido == false)

                    return;

                // Latitud and Longitud, and usually Calle and Ciudad, are stored before the
                // decision, so they can change even when this returns false.
                bool ubicacionObtenida= await ObtenerDetalleDireccion(position);

                if (ubicacionObtenida == false)

                    return;
                                
                PanelBusqueda = false;
                PanelDatos = true;
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Moves the selected pin to the device location. A false result from GetPosicionActual and
        /// any exception both give the same alert.
        /// </summary>
        private async void IrUbicacionActual()
        {
            try
            {
                
                if (!await GetPosicionActual())
                    await dialogService.ShowAlertAsync("Error al obtener ubicacación actual", "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync("Error al obtener ubicacación actual", "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Returns to the search panel. PersonaEncontrada goes false, while the registry data,
        /// address and typed fields keep their values.
        /// </summary>
        private void Regresar()
        {
            try
            {
                PanelBusqueda = true;
                PanelDatos = false;
                PersonaEncontrada = false;
            }
            catch (Exception ex)
            {
                dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Checks run in order: present, no letters, ten characters, check digit, then network.
        /// Each rejection alerts and clears Identificacion, NombreCompleto, Direccion and the found
        /// flag so that no earlier person survives. The finally block resets PanelLoading on every
        /// path.
        /// </summary>
        private async void BuscarDatosPorRegistroCivil()
        {
            try
            {
                PanelLoading = true;
                // Trimming first keeps pasted spaces from failing the length check or reaching the
                // registry.
                CedulaBusqueda = CedulaBusqueda?.Trim();

                if (CedulaBusqueda == string.Empty || CedulaBusqueda == null)
                {
                    await dialogService.ShowAlertAsync("Cédula requerida", "Alerta", "Aceptar");
                    PanelLoading = false;
                    Identificacion = string.Empty;
                    PersonaEncontrada = false;
                    NombreCompleto = string.Empty;
                    // Setting Direccion to empty also runs its setter, which hides the place list
                    // and shows the map.
                    Direccion = string.Empty;
                    MapaIsEnabled = false;

                    return;
                }

                // MapaIsEnabled rises after each passed step and falls on any later rejection or
                // failed lookup. The "Mapa" message below is sent only if it is still true after
                // the reply.
                MapaIsEnabled = true;

                // Only letters are rejected here. Other non-digit characters reach VerificaCedula,
                // whose int.Parse throws, and the catch then shows the registry alert.
                if (CedulaBusqueda.Any(char.IsLetter))
                {
                    await dialogService.ShowAlertAsync("La cédula no puede contener letras", "Alerta", "Aceptar");
                    PanelLoading = false;
                    Identificacion = string.Empty;
                    PersonaEncontrada = false;
                    NombreCompleto = string.Empty;
                    Direccion = string.Empty;
                    MapaIsEnabled = false;
                    return;
                }

                // Ten characters, matching the indices 0 to 9 that VerificaCedula reads.
                if (CedulaBusqueda.Length != 10)
                {
                    await dialogService.ShowAlertAsync("Longitud incorrecta", "Alerta", "Aceptar");
                    PanelLoading = false;
                    Identificacion = string.Empty;
                    PersonaEncontrada = false;
                    NombreCompleto = string.Empty;
                    Direccion = string.Empty;
                    MapaIsEnabled = false;
                    return;
                }

                MapaIsEnabled = true;

                // Runs only after the length check, so the array always has the ten entries the
                // checksum reads.
                if (!VerificaCedula(CedulaBusqueda.ToCharArray()))
                {
                    await dialogService.ShowAlertAsync("Cedula Incorrecta", "Alerta", "Aceptar");
                    PanelLoading = false;
                    Identificacion = string.Empty;
                    PersonaEncontrada = false;
                    NombreCompleto = string.Empty;
                    Direccion = string.Empty;
                    MapaIsEnabled = false;
                    return;
                }

                MapaIsEnabled = true;

                var parametroReq = new RegistroCivilRequest
                {
                    Cedula = CedulaBusqueda
                };

                // When there is no connection this returns before any reply, leaving the previous
                // person's data in place; the finally block still clears PanelLoading.
                var hayConexion =  UtilCrossPlataform.VerificarConexion();

                if (hayConexion == false)
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                var respuestaRegistroCivil = await this.requestService.PostAsync<RegistroCivilRequest, RegistroCivilResponse>(urlBuscarPorRegistroCivil, parametroReq, "");             

                // A CodError of "1" marks a found person. Any other code, or a null response,
                // clears the previous person as the other rejections do and raises an alert.
                if (respuestaRegistroCivil != null && respuestaRegistroCivil.CodError == "1")
                {
                    Identificacion = respuestaRegistroCivil.Identificacion;
                    PrimerNombre = respuestaRegistroCivil.PrimerNombre;
                    SegundoNombre = respuestaRegistroCivil.SegundoNombre;
                    PrimerApellido = respuestaRegistroCivil.PrimerApellido;
                    SegundoApellido = respuestaRegistroCivil.SegundoApellido;
                    FechaNacimientoRegistroCivil = respuestaRegistroCivil.FechaNacimiento;
                    EstadoCivil = respuestaRegistroCivil.EstadoCivil;
                    Nacionalidad = respuestaRegistroCivil.Nacionalidad;
                    Sexo = respuestaRegistroCivil.Sexo;
                    // Names are joined with single spaces. First names A and B with surnames C and
                    // D give "A B C D", and NombreCorto gives "A C". An empty part leaves a double
                    // space.
                    NombreCompleto = PrimerNombre + " " + SegundoNombre + " " + PrimerApellido + " " + SegundoApellido;
                    NombreCorto = PrimerNombre + " " + PrimerApellido;
                    PersonaEncontrada = true;
                }
                else
                {
                    await dialogService.ShowAlertAsync("No se pudo consultar datos del Registro Civil", "Alerta", "Aceptar");
                    Identificacion = string.Empty;
                    PersonaEncontrada = false;
                    NombreCompleto = string.Empty;
                    Direccion = string.Empty;
                    MapaIsEnabled = false;
                }

                // Sends true under the key "Mapa" only after a successful lookup, since every
                // failure path above sets MapaIsEnabled to false.
                if (MapaIsEnabled)
                {
                    MapaIsVisible = true;
                    MessagingCenter.Send<string, bool>("RegistroUsuarioPageSender", "Mapa", true);
                }

                PanelLoading = false;
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync("No se pudo consultar datos del Registro Civil", "Error", "Aceptar");
            }
            finally
            {
                PanelLoading = false;
            }
        }

        /// <summary>
        /// Validation runs in a fixed order and stops at the first failure, which shows its own
        /// alert. Every early return restores EsHabilitado and PanelLoading, and the finally block
        /// restores them again after success or an exception.
        /// </summary>
        private async void RegistrarUsuario()
        {
            try
            {
                PanelLoading = true;
                EsHabilitado = false;


                // Repeats ValidarFechaNacimiento's exact comparison, so a date never confirmed in
                // the picker is still checked here.
                if (FechaNacimiento != FechaNacimientoRegistroCivil)
                {
                    await dialogService.ShowAlertAsync("La fecha de nacimiento no coincide con el Registro Civil. Por favor, ingrese la fecha correcta de su nacimiento.", "Alerta", "Aceptar");
                    EsHabilitado = true;
                    PanelLoading = false;
                    return;
                }
                
                if (Email == null || Email == string.Empty)
                {
                    await dialogService.ShowAlertAsync("Email requerido", "Alerta", "Aceptar");
                    EsHabilitado = true;
                    PanelLoading = false;
                    return;
                }

                if (!IsValidEmail(Email))
                {
                    await dialogService.ShowAlertAsync("Email inválido", "Alerta", "Aceptar");
                    EsHabilitado = true;
                    PanelLoading = false;
                    return;
                }

                if (Telefono == null || Telefono == string.Empty)
                {
                    await dialogService.ShowAlertAsync("Celular requerido", "Alerta", "Aceptar");
                    EsHabilitado = true;
                    PanelLoading = false;
                    return;
                }

                // The length check comes first, so the index reads below stay in range.
                if (Telefono.Length != 10)
                {
                    await dialogService.ShowAlertAsync("El celular debe tener 10 digitos", "Alerta", "Aceptar");
                    EsHabilitado = true;
                    PanelLoading = false;
                    return;
                }

                // Mobile number must start with "09". Example: 0991234567 passes, while 0221234567
                // fails here.
                if (Telefono[0] != '0' || Telefono[1] != '9')
                {
                    await dialogService.ShowAlertAsync("Celular incorrecto", "Alerta", "Aceptar");
                    PanelLoading = false;
                    EsHabilitado = true;
                    return;
                }

                if (Contrasena == null || Contrasena == String.Empty)
                {
                    await dialogService.ShowAlertAsync("Contraseña requerida", "Alerta", "Aceptar");
                    PanelLoading = false;
                    EsHabilitado = true;
                    return;
                }

                // ValidacionPoliticasContrasena shows its own alert, so this branch only restores
                // the flags.
                var valorValidacion = await ValidacionPoliticasContrasena(Contrasena);

                if (!valorValidacion)
                {
                    PanelLoading = false;
                    EsHabilitado = true;
                    return;
                }

                if (ContrasenaConfirmar == null || ContrasenaConfirmar == String.Empty)
                {
                    await dialogService.ShowAlertAsync("Confirmar contraseña", "Alerta", "Aceptar");
                    PanelLoading = false;
                    EsHabilitado = true;
                    return;
                }

                // C# string inequality is ordinal, so the confirmation must match case for case.
                if (Contrasena != ContrasenaConfirmar)
                {
                    await dialogService.ShowAlertAsync("No coinciden las contraseñas", "Alerta", "Aceptar");
                    PanelLoading = false;
                    EsHabilitado = true;
                    return;
                }

                if (PoliticaAceptada == false)
                {
                    await dialogService.ShowAlertAsync("Debe aceptar las condiciones de uso.", "Acuerdo", "Aceptar");
                    PanelLoading = false;
                    EsHabilitado = true;
                    return;
                }

                // Names, status, nationality and sex come from the registry lookup, and
                // coordinates, street and city come from the last address resolution. Platform and
                // version come from Xamarin.Essentials DeviceInfo.
                var requestRegistroUsuario = new RegistroUsuarioRequest
                {
                    PrimerNombre = PrimerNombre,
                    PrimerApellido = PrimerApellido,
                    SegundoNombre = SegundoNombre,
                    SegundoApellido = SegundoApellido,
                    FechaNacimientoDate = FechaNacimiento,
                    EstadoCivil = EstadoCivil,
                    Contrasena = Contrasena,
                    Identificacion = Identificacion,
                    Telefono = Telefono,
                    Email = Email,
                    Latitud = Latitud,
                    Longitud = Longitud,
                    Ciudad = Ciudad,
                    Calle = Calle,
                    Nacionalidad = Nacionalidad,
                    Sexo = Sexo,
                    EmpresaAplicacionId = AppSettings.EmpAppId,
                    AceptaCondEnvio = PoliticaAceptada,
                    Referencia = Referencia,
                    sistemaOperativo = DeviceInfo.Platform.ToString(),
                    version = DeviceInfo.VersionString
                };

                // Connectivity is checked only after all input rules pass, so validation alerts
                // still appear offline.
                var hayConexion =  UtilCrossPlataform.VerificarConexion();

                if (hayConexion == false)
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    PanelLoading = false;
                    EsHabilitado = true;
                    return;
                }

                var respuesta = await this.requestService.PostAsync<RegistroUsuarioRequest, RegistroUsuarioResponse>(urlRegistroUsuario, requestRegistroUsuario, "");

                // Success requires all three numeric items of the response to be above zero;
                // anything else shows the retry alert and stays on the screen.
                if (respuesta.m_Item1 > 0 && respuesta.m_Item2 > 0 && respuesta.m_Item3 > 0)
                {
                    await dialogService.ShowAlertAsync("A partir de este momento ya puedes acceder al agendamiento de citas médicas de la Red Clínica Aurora.", "Registro", "Aceptar");
                    // The notification is awaited before logging out, and its own catch keeps a
                    // failed send from stopping LogOut.
                    await EnviarNotificacion(TipoNotificacion.bienvenida.ToString());
                    EsHabilitado = true;
                    await LogOut();
                }
                else
                {
                    EsHabilitado = true;
                    await dialogService.ShowAlertAsync("No se pudo registrar intentelo mas tarde..", "Alerta", "Aceptar");
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including those from the post, are turned into a message by
                // ObtenerMensaje and also end in LogOut.
                await dialogService.ShowAlertAsync(await ObtenerMensaje(ex.Message), "Alerta", "Aceptar");
                await LogOut();
            }
            finally
            {
                PanelLoading = false;
                EsHabilitado = true;
            }
        }

        /// <summary>
        /// Replaces the result list only when the search returns entries. An empty result leaves
        /// the previous list and visibility as they were.
        /// </summary>
        private async void BuscarDireccionApiGoogle(string palabraClave)
        {
            try
            {
                var hayConexion = UtilCrossPlataform.VerificarConexion();

                if (hayConexion == false)
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                var places = await googleMapsApi.GetPlaces(palabraClave);

                var list = places.AutoCompletePlaces;

                if (list != null && list.Count > 0)
                {
                    Places = new ObservableCollection<GooglePlaceAutoCompletePrediction>(list);
                    ResultadoLugaresIsVisible = true;
                    MapaIsVisible = false;
                }
            }
            catch (Exception es)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        private async void SeleccionarDireccion(GooglePlaceAutoCompletePrediction googlePlaceAutoCompletePrediction)
        {
            try
            {
                // The called overload is async void with its own catch, so its failures appear as
                // its alerts, not through this catch.
                ObtenerDetalleDireccion(googlePlaceAutoCompletePrediction);
            }
            catch(Exception)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Resolves a chosen suggestion. Place details give the coordinates and street name, and
        /// reverse geocoding gives the city and country. The page then receives a one-pin list
        /// under the key "Pines". A null detail result changes nothing.
        /// </summary>
        private async void ObtenerDetalleDireccion(GooglePlaceAutoCompletePrediction prediccion)
        {
            try
            {
                var hayConexion =  UtilCrossPlataform.VerificarConexion();

                if (hayConexion == false)
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                var place = await googleMapsApi.GetPlaceDetails(prediccion.PlaceId);


                if (place != null)
                {
                    // Coordinates are stored before the checks below, so a rejected place still
                    // replaces Latitud and Longitud. double.ToString uses the current culture's
                    // decimal separator.
                    Latitud = place.Latitude.ToString();
                    Longitud = place.Longitude.ToString();

                    var datosDireccion = await UtilCrossPlataform.ReverseGeoCoding(place.Latitude, place.Longitude);

                    // Here the street comes from the place name, while the Pin and Position
                    // overloads take it from the geocoder's Direccion.
                    Calle = place.Name;
                    Ciudad = datosDireccion.Ciudad;

                    if (Ciudad == null)
                    {
                        await dialogService.ShowAlertAsync("La dirección debe contener el nombre de la ciudad", "Alerta", "Aceptar");
                        DireccionResultado = string.Empty;
                        return;
                    }

                    if (Calle == null)
                    {
                        await dialogService.ShowAlertAsync("La dirección debe contener el nombre de la calle", "Alerta", "Aceptar");
                        DireccionResultado = string.Empty;
                        return;
                    }

                    // Example: Calle "Av. Amazonas", Ciudad "Quito" and Pais "Ecuador" give "Av.
                    // Amazonas, Quito, Ecuador".
                    DireccionResultado = string.Format("{0}, {1}, {2}", Calle, Ciudad, datosDireccion.Pais);

                    var mapCenter = new List<Pin>();

                    var pin = new Pin
                    {
                        Label = "Ubicación",
                        Address = place.Name,
                        Position = new Position(place.Latitude, place.Longitude)
                    };

                    mapCenter.Add(pin);

                    // Hides the suggestions and shows the map before the page gets the pin.
                    ResultadoLugaresIsVisible = false;
                    MapaIsVisible = true;

                    MessagingCenter.Send<string, List<Pin>>("RegistroUsuarioPageSender", "Pines", mapCenter);
                }
            }
            catch (Exception es)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Applies the same city and street checks to a pin's position, returns whether the address
        /// was accepted, and stores a new SelectedLocation carrying the geocoded street.
        /// </summary>
        private async Task<bool> ObtenerDetalleDireccion(Pin place)
        {
            try
            {
                var hayConexion =  UtilCrossPlataform.VerificarConexion();

                if (hayConexion == false)
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return false;
                }
                
                Latitud = place.Position.Latitude.ToString();
                Longitud = place.Position.Longitude.ToString();

                var datosDireccion = await UtilCrossPlataform.ReverseGeoCoding(place.Position.Latitude, place.Position.Longitude);



                Calle = datosDireccion.Direccion;
                Ciudad = datosDireccion.Ciudad;

                if (Ciudad == null)
                {
                    await dialogService.ShowAlertAsync("Ciudad - Seleccione otra ubicación", "Alerta", "Aceptar");
                    DireccionResultado = string.Empty;
                    return false;
                }

                if (Calle == null)
                {
                    await dialogService.ShowAlertAsync("Calle - Seleccione otra ubicación", "Alerta", "Aceptar");
                    DireccionResultado = string.Empty;
                    return false;
                }

                DireccionResultado = string.Format("{0}, {1}, {2}", Calle, Ciudad, datosDireccion.Pais);

                SelectedLocation = new Pin
                {
                    Type = PinType.Place,
                    Position = place.Position,
                    Label = "Ubicación",
                    Address = datosDireccion.Direccion
                };

                ResultadoLugaresIsVisible = false;
                MapaIsVisible = true;
                return true;
            }
            catch (Exception er)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
                return false;
            }
        }

        /// <summary>
        /// Used by ContinuarRegistro. The position is accepted only when the geocoded country is
        /// Ecuador and both city and street are present; otherwise it alerts and returns false.
        /// </summary>
        private async Task<bool> ObtenerDetalleDireccion(Position position)
        {
            try
            {               

                var valor = false;

                if (UtilCrossPlataform.VerificarConexion())
                {
                    Latitud = position.Latitude.ToString();
                    Longitud = position.Longitude.ToString();

                    var datosDireccion = await UtilCrossPlataform.ReverseGeoCoding(position.Latitude, position.Longitude);

                    Calle = datosDireccion.Direccion;
                    Ciudad = datosDireccion.Ciudad;
                    // ToUpper makes the country match ignore case, so "Ecuador" and "ecuador" both
                    // pass.
                    if (datosDireccion.Pais.ToUpper() == "ECUADOR")
                    {
                        if (Ciudad != null && Calle != null)
                            valor = true;
                        else
                        {
                            await dialogService.ShowAlertAsync("Dirección incorrecta.", "Alerta", "Aceptar");
                            valor = false;
                        }

                    }
                    else
                    {
                        await dialogService.ShowAlertAsync("Registro solo válido para ECUADOR.", "Alerta", "Aceptar");
                        valor = false;       
                            
                    }
                }
                else
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    valor = false;
                }
                return valor;
            }
            catch (Exception ex)
            {
                // Unlike the other overloads, this shows the raw exception message.
                await dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
                return false;
            }
        }

        /// <summary>
        /// Accepts a string only when MailAddress parses it and its Address equals the input
        /// unchanged. A display-name form, with a name followed by the address in angle brackets,
        /// parses, but Address then holds only the bare address, so it fails.
        /// </summary>
        private bool IsValidEmail(string email)
        {
            try
            {
                // Create a MailAddress object from the email address
                MailAddress mailAddress = new MailAddress(email);

                // The address underwent the transformation so it is valid
                return mailAddress.Address == email;
            }
            catch
            {
                // The address did NOT undergo the transformation so it is NOT valid
                return false;
            }
        }

        /// <summary>
        /// Modulus-10 check on the tenth digit. Digits at even indices 0 to 8 are doubled, with 9
        /// subtracted from any result above 9, and digits at odd indices 1 to 7 are added as they
        /// are. The expected check digit is 10 minus the total's last digit, or 0 when that digit
        /// is 0. Needs at least ten digit characters, since a non-digit makes int.Parse throw.
        /// </summary>
        public static bool VerificaCedula(char[] validarCedula)
        {
            int suma = 0, total = 0, digito = 0, resultado;

            // Example 1111111116: the five doubled ones give 10 and the four plain ones give 4,
            // for a total of 14. Then 10 − 4 = 6 matches the last digit, so it passes, while
            // 1111111115 fails.
            for (int i = 0; i < 9; i += 2)
            {
                suma = 2 * int.Parse(validarCedula[i].ToString());
                if (suma > 9)
                {
                    suma = suma - 9;
                }
                total = total + suma;
            }
            for (int i = 1; i < 9; i += 2)
            {
                digito = int.Parse(validarCedula[i].ToString());
                total = total + digito;
            }

            suma = total;
            // A total ending in 0, such as 20, gives check digit 0 rather than 10.
            if ((suma % 10) != 0)
            {
                resultado = 10 - (suma % 10);
            }
            else
            {
                resultado = 0;
            }


            if (resultado == int.Parse(validarCedula[9].ToString()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks for 6 to 12 characters, a letter, an uppercase letter and a digit, in that order,
        /// and alerts on the first failure. Example: "abc123" fails the uppercase rule, while
        /// "Abc123" passes.
        /// </summary>
        private async Task<bool> ValidacionPoliticasContrasena(string contrasena)
        {
            try
            {
                bool valor = true;

                // Both limits are inclusive, so 6 and 12 characters pass.
                if (contrasena.Length < 6)
                {
                    await dialogService.ShowAlertAsync("La contraseña debe tener al menos 6 caractéres", "Alerta", "Aceptar");
                    PanelLoading = false;
                    return valor = false;
                }

                if (contrasena.Length > 12)
                {
                    await dialogService.ShowAlertAsync("La contraseña puede tener maximo 12 caractéres", "Alerta", "Aceptar");
                    PanelLoading = false;
                    return valor = false;
                }

                if (!contrasena.Any(char.IsLetter))
                {
                    await dialogService.ShowAlertAsync("La contraseña debe contener letras", "Alerta", "Aceptar");
                    return valor = false;
                }

                if (!contrasena.Any(char.IsUpper))
                {
                    await dialogService.ShowAlertAsync("La contraseña debe contener almenos una letra mayúscula", "Alerta", "Aceptar");
                    PanelLoading = false;
                    return valor = false;
                }

                if (!contrasena.Any(char.IsDigit))
                {
                    await dialogService.ShowAlertAsync("La contraseña debe contener números", "Alerta", "Aceptar");
                    PanelLoading = false;
                    return valor = false;
                }
                
                return valor;
            }
            catch (Exception er)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
                return false;
            }
        }

        /// <summary>
        /// Centers on the device location at medium accuracy. Every exception is swallowed and
        /// gives false, which the caller reports. A null location gives true without moving the pin.
        /// </summary>
        private async Task<bool> GetPosicionActual()
        {
            try
            {
                // A refusal only alerts. The location request still runs, and if it throws, the
                // catches below turn that into false.
                bool confirmado = await UtilCrossPlataform.ValidarPermiso(Plugin.Permissions.Abstractions.Permission.Location);

                if (confirmado == false)
                {
                    await dialogService.ShowAlertAsync("Debe habilitar el permiso de localización", "Alerta", "Aceptar");
                }

                var location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));

                if (location != null)
                {
                    SelectedLocation = new Pin
                    {
                        Type = PinType.Place,
                        Position = new Position(location.Latitude, location.Longitude),
                        Label = "Ubicación",
                        Address = ""
                    };
                }

                return true;
            }
            catch (FeatureNotSupportedException)
            {
            }
            catch (FeatureNotEnabledException)
            {
            }
            catch (PermissionException)
            {
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Posts a notification of the given type for CedulaBusqueda, the ID from the search. A
        /// missing connection or an error only shows an alert, so the caller continues either way.
        /// </summary>
        private async Task EnviarNotificacion(string tipo)
        {
            try
            {
                // The application id is sent as a string here, while the registration request
                // takes AppSettings.EmpAppId as it is.
                var parametroReq = new NotificacionRequest
                {
                    documento = CedulaBusqueda,
                    tipoNotificacion = tipo,
                    empresaAplicacionId = AppSettings.EmpAppId.ToString()

                };

                var hayConexion =  UtilCrossPlataform.VerificarConexion();

                if (hayConexion == false)
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }
                
                // The reply is not inspected, so to the caller a rejected notification looks the
                // same as a sent one.
                await this.requestService.PostAsync<NotificacionRequest, NotificacionResponse>(urlNotificacionCorreo, parametroReq, "");
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        #endregion
    }
}
