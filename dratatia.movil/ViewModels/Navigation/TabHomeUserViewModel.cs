using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Resx;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Agenda;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.ViewModels.Covid;
using dratatia.movil.ViewModels.Logins;
using dratatia.movil.ViewModels.Redes;
using dratatia.movil.ViewModels.Triage;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;

namespace dratatia.movil.ViewModels.Navigation
{
    /// <summary>
    /// Clase TabHomeUserViewModel, pantalla principal del paciente: menú de opciones, datos
    /// personales y núcleo familiar
    /// </summary>
    public class TabHomeUserViewModel : InicioViewModelBase
    {
        #region Private
        /// <summary>
        /// Url para actualizar los datos básicos de la persona
        /// </summary>
        protected readonly string urlActualizarDatos = AppSettings.BaseURL + "persona/actualizarDatos";

        /// <summary>
        /// Url para obtener los datos del usuario autenticado
        /// </summary>
        protected readonly string urlUsuario = AppSettings.AuthenticationEndPoint + "usuario";

        private bool _btnHomeIsVisible;
        private bool _btnPerfilIsVisible;
        private bool _btnNucleoIsVisible;
        private string _primerNombre;
        private string _primerApellido;
        private string _direccion;
        private string _telefono;
        private string _email;
        private ObservableCollection<NucleoItemViewModel> _filaCeroNucleos;
        private ObservableCollection<NucleoItemViewModel> _primeraFilaNucleos;
        private ObservableCollection<NucleoItemViewModel> _segundaFilaNucleos;
        private ObservableCollection<NucleoItemViewModel> _terceraFilaNucleos;
        private ObservableCollection<NucleoItemViewModel> _cuartaFilaNucleos;
        private bool _primeraFilaIsVisible;
        private bool _segundaFilaIsVisible;
        private bool _terceraFilaIsVisible;
        private bool _cuartaFilaIsVisible;
        #endregion

        #region Properties
        /// <summary>
        /// Indica si se muestra el panel del menú principal
        /// </summary>
        public bool BtnHomeIsVisible
        {
            get => _btnHomeIsVisible;
            set
            {
                _btnHomeIsVisible = value;
                OnPropertyChanged(nameof(BtnHomeIsVisible));
            }
        }

        /// <summary>
        /// Indica si se muestra el panel de datos personales
        /// </summary>
        public bool BtnPerfilIsVisible
        {
            get => _btnPerfilIsVisible;
            set
            {
                _btnPerfilIsVisible = value;
                OnPropertyChanged(nameof(BtnPerfilIsVisible));
            }
        }

        /// <summary>
        /// Indica si se muestra el panel del núcleo familiar
        /// </summary>
        public bool BtnNucleoIsVisible
        {
            get => _btnNucleoIsVisible;
            set
            {
                _btnNucleoIsVisible = value;
                OnPropertyChanged(nameof(BtnNucleoIsVisible));
            }
        }

        /// <summary>
        /// Primer nombre del usuario
        /// </summary>
        public string PrimerNombre
        {
            get => _primerNombre;
            set
            {
                _primerNombre = value;
                OnPropertyChanged(nameof(PrimerNombre));
            }
        }

        /// <summary>
        /// Primer apellido del usuario
        /// </summary>
        public string PrimerApellido
        {
            get => _primerApellido;
            set
            {
                _primerApellido = value;
                OnPropertyChanged(nameof(PrimerApellido));
            }
        }

        /// <summary>
        /// Dirección del usuario
        /// </summary>
        public string Direccion
        {
            get => _direccion;
            set
            {
                _direccion = value;
                OnPropertyChanged(nameof(Direccion));
            }
        }

        /// <summary>
        /// Teléfono celular del usuario
        /// </summary>
        public string Telefono
        {
            get => _telefono;
            set
            {
                _telefono = value;
                OnPropertyChanged(nameof(Telefono));
            }
        }

        /// <summary>
        /// Correo electrónico del usuario
        /// </summary>
        public string Email
        {
            get => _email;
            set
            {
                _email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        /// <summary>
        /// Fila del titular
        /// </summary>
        public ObservableCollection<NucleoItemViewModel> FilaCeroNucleos
        {
            get => _filaCeroNucleos;
            set
            {
                _filaCeroNucleos = value;
                OnPropertyChanged(nameof(FilaCeroNucleos));
            }
        }

        /// <summary>
        /// Primera fila de miembros del núcleo familiar
        /// </summary>
        public ObservableCollection<NucleoItemViewModel> PrimeraFilaNucleos
        {
            get => _primeraFilaNucleos;
            set
            {
                _primeraFilaNucleos = value;
                OnPropertyChanged(nameof(PrimeraFilaNucleos));
            }
        }

        /// <summary>
        /// Segunda fila de miembros del núcleo familiar
        /// </summary>
        public ObservableCollection<NucleoItemViewModel> SegundaFilaNucleos
        {
            get => _segundaFilaNucleos;
            set
            {
                _segundaFilaNucleos = value;
                OnPropertyChanged(nameof(SegundaFilaNucleos));
            }
        }

        /// <summary>
        /// Tercera fila de miembros del núcleo familiar
        /// </summary>
        public ObservableCollection<NucleoItemViewModel> TerceraFilaNucleos
        {
            get => _terceraFilaNucleos;
            set
            {
                _terceraFilaNucleos = value;
                OnPropertyChanged(nameof(TerceraFilaNucleos));
            }
        }

        /// <summary>
        /// Cuarta fila de miembros del núcleo familiar
        /// </summary>
        public ObservableCollection<NucleoItemViewModel> CuartaFilaNucleos
        {
            get => _cuartaFilaNucleos;
            set
            {
                _cuartaFilaNucleos = value;
                OnPropertyChanged(nameof(CuartaFilaNucleos));
            }
        }

        /// <summary>
        /// Indica si la primera fila tiene miembros
        /// </summary>
        public bool PrimeraFilaIsVisible
        {
            get => _primeraFilaIsVisible;
            set
            {
                _primeraFilaIsVisible = value;
                OnPropertyChanged(nameof(PrimeraFilaIsVisible));
            }
        }

        /// <summary>
        /// Indica si la segunda fila tiene miembros
        /// </summary>
        public bool SegundaFilaIsVisible
        {
            get => _segundaFilaIsVisible;
            set
            {
                _segundaFilaIsVisible = value;
                OnPropertyChanged(nameof(SegundaFilaIsVisible));
            }
        }

        /// <summary>
        /// Indica si la tercera fila tiene miembros
        /// </summary>
        public bool TerceraFilaIsVisible
        {
            get => _terceraFilaIsVisible;
            set
            {
                _terceraFilaIsVisible = value;
                OnPropertyChanged(nameof(TerceraFilaIsVisible));
            }
        }

        /// <summary>
        /// Indica si la cuarta fila tiene miembros
        /// </summary>
        public bool CuartaFilaIsVisible
        {
            get => _cuartaFilaIsVisible;
            set
            {
                _cuartaFilaIsVisible = value;
                OnPropertyChanged(nameof(CuartaFilaIsVisible));
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Selecciona un miembro del núcleo familiar con el comando del propio miembro
        /// </summary>
        public ICommand SeleccionarNucleoCommand => new AsyncCommand(SeleccionarNucleoAsync);

        /// <summary>
        /// Muestra el panel del menú principal
        /// </summary>
        public ICommand IrHomeCommand => new AsyncCommand(IrHomeAsync);

        /// <summary>
        /// Muestra el panel de datos personales
        /// </summary>
        public ICommand IrPerfilCommand => new AsyncCommand(IrPerfilAsync);

        /// <summary>
        /// Muestra el panel del núcleo familiar
        /// </summary>
        public ICommand IrNucleoCommand => new AsyncCommand(IrNucleoAsync);

        /// <summary>
        /// Guarda el teléfono, correo y dirección editados
        /// </summary>
        public ICommand ActualizarDatosCommand => new AsyncCommand(ActualizarDatosAsync);
        #endregion

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public TabHomeUserViewModel()
        {
            IsEnabled = true;
            BtnHomeIsVisible = true;
            BtnPerfilIsVisible = false;
            BtnNucleoIsVisible = false;
            FilaCeroNucleos = new ObservableCollection<NucleoItemViewModel>();
            PrimeraFilaNucleos = new ObservableCollection<NucleoItemViewModel>();
            SegundaFilaNucleos = new ObservableCollection<NucleoItemViewModel>();
            TerceraFilaNucleos = new ObservableCollection<NucleoItemViewModel>();
            CuartaFilaNucleos = new ObservableCollection<NucleoItemViewModel>();
            InitMenuItems();
        }

        /// <summary>
        /// Método que carga los datos del usuario almacenados al iniciar sesión
        /// </summary>
        /// <param name="navigationData">Objeto de navegación (no utilizado)</param>
        /// <returns>Devuelve una operación de Task</returns>
        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                CargarDatosUsuario(AppSettings.GetModelo<Usuario>());
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }

        #region Methods
        /// <summary>
        /// Método que arma las opciones del menú principal del paciente
        /// </summary>
        private void InitMenuItems()
        {
            Items = new ObservableCollection<MenuItem>
            {
                CrearItem("Agenda tu cita", typeof(RedesViewModel)),
                CrearItem("Reagendar o cancelar", typeof(CitasVigentesUserViewModel)),
                CrearItem("Mis citas", typeof(HistorialCitasUserViewModel)),
                CrearItem("Triaje COVID", typeof(CovidTriageViewModel)),
                CrearItem("Aislamiento", typeof(CovidMapaUsuarioViewModel)),
                CrearItem("Contáctanos", typeof(LlamarViewModel)),
                CrearItem("Infórmate", typeof(InfoViewModel)),
                CrearItem("Chat médico", typeof(ChatValnevanViewModel)),
                CrearItem(AppResources.PageTitleNotifications, typeof(NotificationViewModel)),
                CrearItem("Mis evaluaciones", typeof(ReportePageViewModel)),
                CrearItem(AppResources.StringConfiguracion, typeof(ConfiguracionViewModel)),
                CrearItem(AppResources.PageTitleCambiarClave, typeof(ChangePasswordViewModel)),
                CrearItem("Política de privacidad", typeof(PoliticaViewModel)),
            };
        }

        /// <summary>
        /// Método que muestra los datos personales y reparte el núcleo familiar en las filas
        /// de la pantalla: la fila cero es el titular (primer miembro), los demás llenan en orden
        /// la primera (1), segunda (2), tercera (2) y cuarta fila (el resto)
        /// </summary>
        /// <param name="usuario">Usuario almacenado al iniciar sesión</param>
        private void CargarDatosUsuario(Usuario usuario)
        {
            if (usuario == null)
                return;

            PrimerNombre = usuario.PrimerNombre;
            PrimerApellido = usuario.PrimerApellido;
            Direccion = usuario.Direccion;
            Telefono = usuario.Telefono;
            Email = usuario.Correo;

            var miembros = (usuario.Nucleos ?? new List<NucleoResponse>()).Select(CrearNucleoItem).ToList();
            var titular = miembros.FirstOrDefault(x => x.PersonaId == usuario.PersonaId) ?? miembros.FirstOrDefault();
            var otros = miembros.Where(x => x != titular).ToList();

            FilaCeroNucleos = new ObservableCollection<NucleoItemViewModel>(titular == null ? new List<NucleoItemViewModel>() : new List<NucleoItemViewModel> { titular });
            PrimeraFilaNucleos = new ObservableCollection<NucleoItemViewModel>(otros.Take(1));
            SegundaFilaNucleos = new ObservableCollection<NucleoItemViewModel>(otros.Skip(1).Take(2));
            TerceraFilaNucleos = new ObservableCollection<NucleoItemViewModel>(otros.Skip(3).Take(2));
            CuartaFilaNucleos = new ObservableCollection<NucleoItemViewModel>(otros.Skip(5));

            PrimeraFilaIsVisible = PrimeraFilaNucleos.Count > 0;
            SegundaFilaIsVisible = SegundaFilaNucleos.Count > 0;
            TerceraFilaIsVisible = TerceraFilaNucleos.Count > 0;
            CuartaFilaIsVisible = CuartaFilaNucleos.Count > 0;
        }

        /// <summary>
        /// Método que convierte un miembro del núcleo en su elemento seleccionable
        /// </summary>
        /// <param name="nucleo">Miembro del núcleo familiar</param>
        /// <returns>Devuelve el elemento del núcleo</returns>
        private static NucleoItemViewModel CrearNucleoItem(NucleoResponse nucleo)
        {
            return new NucleoItemViewModel
            {
                PersonaId = nucleo.PersonaId,
                PacienteId = nucleo.PacienteId,
                EstablecimientoId = nucleo.EstablecimientoId,
                NombreEstablecimiento = nucleo.NombreEstablecimiento,
                NombreCompleto = nucleo.NombreCompleto,
                RelacionFamiliar = nucleo.RelacionFamiliar,
                ImagenRelacionFamiliar = nucleo.ImagenRelacionFamiliar
            };
        }

        /// <summary>
        /// Método que cambia el panel visible
        /// </summary>
        /// <param name="home">Muestra el menú</param>
        /// <param name="perfil">Muestra el perfil</param>
        /// <param name="nucleo">Muestra el núcleo familiar</param>
        private void MostrarPanel(bool home, bool perfil, bool nucleo)
        {
            BtnHomeIsVisible = home;
            BtnPerfilIsVisible = perfil;
            BtnNucleoIsVisible = nucleo;
        }
        #endregion

        #region Events
        /// <summary>
        /// Método que ejecuta el comando de selección del miembro del núcleo tocado
        /// </summary>
        /// <param name="item">Miembro seleccionado (NucleoItemViewModel)</param>
        /// <returns>Devuelve una operación de Task</returns>
        private Task SeleccionarNucleoAsync(object item)
        {
            if (item is NucleoItemViewModel nucleo && nucleo.SeleccionarNucleoCommand.CanExecute(null))
            {
                nucleo.SeleccionarNucleoCommand.Execute(null);
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// Método que muestra el menú principal
        /// </summary>
        /// <returns>Devuelve una operación de Task</returns>
        private Task IrHomeAsync()
        {
            MostrarPanel(true, false, false);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Método que muestra los datos personales
        /// </summary>
        /// <returns>Devuelve una operación de Task</returns>
        private Task IrPerfilAsync()
        {
            MostrarPanel(false, true, false);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Método que muestra el núcleo familiar
        /// </summary>
        /// <returns>Devuelve una operación de Task</returns>
        private Task IrNucleoAsync()
        {
            MostrarPanel(false, false, true);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Método que valida y envía el teléfono, correo y dirección editados; la ubicación es la
        /// elegida en el mapa de edición (CoordenadasUsuarioEdicion) o la almacenada
        /// </summary>
        /// <returns>Devuelve una operación de Task</returns>
        private async Task ActualizarDatosAsync()
        {
            try
            {
                IsBusy = true;
                IsEnabled = false;

                // Mismas reglas del registro: celular de 10 dígitos que empieza con 09
                if (string.IsNullOrEmpty(Telefono) || Telefono.Length != 10 || !Telefono.All(char.IsDigit) || !Telefono.StartsWith("09"))
                {
                    await dialogService.ShowAlertAsync("Celular incorrecto", "Alerta", "Aceptar");
                    return;
                }

                if (string.IsNullOrEmpty(Email) || !Regex.IsMatch(Email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                {
                    await dialogService.ShowAlertAsync("Correo incorrecto", "Alerta", "Aceptar");
                    return;
                }

                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                var usuario = AppSettings.GetModelo<Usuario>();
                double latitud = usuario?.Latitud ?? 0;
                double longitud = usuario?.Longitud ?? 0;

                // DialogMapEdit guarda "latitud;longitud" con la cultura del dispositivo
                var coordenadas = AppSettings.CoordenadasUsuarioEdicion.Split(';');
                if (coordenadas.Length == 2
                    && double.TryParse(coordenadas[0], NumberStyles.Float, CultureInfo.CurrentCulture, out var lat)
                    && double.TryParse(coordenadas[1], NumberStyles.Float, CultureInfo.CurrentCulture, out var lon))
                {
                    latitud = lat;
                    longitud = lon;
                }

                var request = new DatosBasicosRequest
                {
                    PersonaId = usuario?.PersonaId ?? AppSettings.PersonaId,
                    Telefono = Telefono,
                    Email = Email,
                    Direccion = Direccion,
                    Latitud = latitud,
                    Longitud = longitud
                };

                var response = await requestService.PostAsync<DatosBasicosRequest, NotificacionResponse>(urlActualizarDatos, request, AppSettings.Token);
                await dialogService.ShowAlertAsync(response?.Mensaje, "Información", "Aceptar");

                // Se vuelve a leer el usuario para mostrar y guardar lo que quedó en el servidor
                var usuarioActualizado = await requestService.GetAsync<Usuario>(urlUsuario, AppSettings.Token, false);
                if (usuarioActualizado != null)
                {
                    AppSettings.SetModelo(usuarioActualizado);
                    CargarDatosUsuario(usuarioActualizado);
                }
                AppSettings.CoordenadasUsuarioEdicion = string.Empty;
            }
            catch (ServiceAuthenticationException)
            {
                await LogOut();
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(await ObtenerMensaje(ex.Message), "Error", "Aceptar");
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }
        #endregion
    }
}
