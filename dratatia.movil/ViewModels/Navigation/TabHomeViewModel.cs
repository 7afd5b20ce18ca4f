using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Resx;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Agenda;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.ViewModels.Cita;
using dratatia.movil.ViewModels.Horario;
using dratatia.movil.ViewModels.Logins;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels.Navigation
{
    /// <summary>
    /// Clase TabHomeViewModel, pantalla principal del médico: menú de opciones, perfil e
    /// indicadores de citas por tipo
    /// </summary>
    public class TabHomeViewModel : InicioViewModelBase
    {
        #region Private
        /// <summary>
        /// Url del indicador de citas por tipo de entrega
        /// </summary>
        protected readonly string urlCitasPorTipo = AppSettings.BaseURL + "dashboard/citasPorTipo";

        private Usuario _usuario;
        private MedicoInfoModel _medico;
        private EnumFechas _fechaSeleccionada;
        private GraficoModel _performance;
        #endregion

        #region Properties
        /// <summary>
        /// Usuario almacenado al iniciar sesión
        /// </summary>
        public Usuario Usuario
        {
            get => _usuario;
            set
            {
                _usuario = value;
                OnPropertyChanged(nameof(Usuario));
            }
        }

        /// <summary>
        /// Datos del médico (establecimiento, servicio, consultorio)
        /// </summary>
        public MedicoInfoModel Medico
        {
            get => _medico;
            set
            {
                _medico = value;
                OnPropertyChanged(nameof(Medico));
            }
        }

        /// <summary>
        /// Periodos de consulta del indicador
        /// </summary>
        public List<string> FechasConsulta { get; } = EnumUtil.GetListaEnumeradosFromDescripcion(typeof(EnumFechas));

        /// <summary>
        /// Periodo seleccionado; al cambiar se vuelve a consultar el indicador
        /// </summary>
        public EnumFechas FechaSeleccionada
        {
            get => _fechaSeleccionada;
            set
            {
                if (_fechaSeleccionada != value)
                {
                    _fechaSeleccionada = value;
                    _ = CargarIndicadoresAsync();
                }
                OnPropertyChanged(nameof(FechaSeleccionada));
            }
        }

        /// <summary>
        /// Serie de citas por tipo de entrega
        /// </summary>
        public GraficoModel Performance
        {
            get => _performance;
            set
            {
                _performance = value;
                OnPropertyChanged(nameof(Performance));
            }
        }
        #endregion

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public TabHomeViewModel()
        {
            IsEnabled = true;
            Performance = new GraficoModel { Series = new List<ItemGraficoModel>(), MaxValue = 0 };
            InitMenuItems();
        }

        /// <summary>
        /// Método que carga el usuario y el médico almacenados y consulta el indicador
        /// </summary>
        /// <param name="navigationData">Objeto de navegación (no utilizado)</param>
        /// <returns>Devuelve una operación de Task</returns>
        public override async Task InitializeAsync(object navigationData)
        {
            Usuario = AppSettings.GetModelo<Usuario>();
            Medico = AppSettings.GetModelo<MedicoInfoModel>();
            await CargarIndicadoresAsync();
        }

        #region Methods
        /// <summary>
        /// Método que arma las opciones del menú principal del médico
        /// </summary>
        private void InitMenuItems()
        {
            Items = new ObservableCollection<MenuItem>
            {
                CrearItem(AppResources.psPageTitleAgenda, typeof(AgendaViewModel)),
                CrearItem("Citas", typeof(CitaViewModel)),
                CrearItem(AppResources.psPageTitleBusqueda, typeof(BusquedaPacienteViewModel)),
                CrearItem(AppResources.psPageTitleHorario, typeof(HorarioViewModel)),
                CrearItem(AppResources.psPageTitleHorarioNoAtencion, typeof(HorarioNoAtencionViewModel)),
                // Con el rol 63 la propia pantalla de casos especiales lleva a AgendaUserViewModel
                CrearItem(AppResources.psPageTitleEspecial, typeof(CitaEspecialViewModel)),
                CrearItem("Indicadores", typeof(DashboardSaludViewModel)),
                CrearItem(AppResources.StringConfiguracion, typeof(ConfiguracionViewModel)),
                CrearItem(AppResources.PageTitleCambiarClave, typeof(ChangePasswordViewModel)),
            };
        }

        /// <summary>
        /// Método que consulta las citas del consultorio por tipo de entrega en el periodo
        /// seleccionado
        /// </summary>
        /// <returns>Devuelve una operación de Task</returns>
        private async Task CargarIndicadoresAsync()
        {
            try
            {
                var medico = Medico ?? AppSettings.GetModelo<MedicoInfoModel>();
                if (medico == null)
                    return;

                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                IsBusy = true;

                var response = await DashboardSaludViewModel.ConsultarCitasPorTipoAsync(requestService, urlCitasPorTipo, FechaSeleccionada, medico.ConsultorioId);

                Performance = new GraficoModel
                {
                    Series = DashboardSaludViewModel.SerieCantidades(response),
                    MaxValue = response.Count > 0 ? response.Max(x => x.Cantidad) : 0
                };
            }
            catch (ServiceAuthenticationException)
            {
                await LogOut();
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync("Ha ocurrido un error, intente nuevamente", "Error", "Ok");
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
