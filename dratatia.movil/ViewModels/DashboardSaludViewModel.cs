using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.Services.Request;
using dratatia.movil.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels
{
    /// <summary>
    /// Clase DashboardSaludViewModel, indicadores de citas del consultorio del médico por tipo
    /// de entrega en el periodo seleccionado
    /// </summary>
    public class DashboardSaludViewModel : ViewModelBase
    {
        #region Private
        /// <summary>
        /// Url del indicador de citas por tipo de entrega
        /// </summary>
        protected readonly string urlCitasPorTipo = AppSettings.BaseURL + "dashboard/citasPorTipo";

        /// <summary>
        /// Colores de las series, uno por tipo de entrega
        /// </summary>
        private static readonly string[] _coloresTipo = { "#69CBC8", "#518DD8", "#F5A623" };

        private EnumFechas _fechaSeleccionada;
        private GraficoModel _performance;
        private GraficoModel _workedHours;
        private PeriodoGraficoModel _selectedPeriodData;
        private EmpleadoModel _employee;
        #endregion

        #region Properties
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
        /// Cantidad de citas por tipo de entrega (Resumen Citas)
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

        /// <summary>
        /// Porcentaje de citas por tipo de entrega (Porcentajes)
        /// </summary>
        public GraficoModel WorkedHours
        {
            get => _workedHours;
            set
            {
                _workedHours = value;
                OnPropertyChanged(nameof(WorkedHours));
            }
        }

        /// <summary>
        /// Anillos con el porcentaje de cada tipo de entrega
        /// </summary>
        public PeriodoGraficoModel SelectedPeriodData
        {
            get => _selectedPeriodData;
            set
            {
                _selectedPeriodData = value;
                OnPropertyChanged(nameof(SelectedPeriodData));
            }
        }

        /// <summary>
        /// Tarjeta del médico
        /// </summary>
        public EmpleadoModel Employee
        {
            get => _employee;
            set
            {
                _employee = value;
                OnPropertyChanged(nameof(Employee));
            }
        }
        #endregion

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public DashboardSaludViewModel()
        {
            Performance = new GraficoModel { Series = new List<ItemGraficoModel>() };
            WorkedHours = new GraficoModel { Series = new List<ItemGraficoModel>(), MaxValue = 100 };
            SelectedPeriodData = new PeriodoGraficoModel { RingSeries = new List<ItemGraficoModel>() };
        }

        /// <summary>
        /// Método que arma la tarjeta del médico y consulta el indicador
        /// </summary>
        /// <param name="navigationData">Objeto de navegación (no utilizado)</param>
        /// <returns>Devuelve una operación de Task</returns>
        public override async Task InitializeAsync(object navigationData)
        {
            var usuario = AppSettings.GetModelo<Usuario>();
            var medico = AppSettings.GetModelo<MedicoInfoModel>();
            Employee = new EmpleadoModel
            {
                Avatar = medico?.Avatar,
                Name = usuario == null ? null : $"{usuario.PrimerNombre} {usuario.PrimerApellido}",
                Team = medico?.Servicio
            };
            await CargarIndicadoresAsync();
        }

        #region Methods
        /// <summary>
        /// Método que consulta las citas del consultorio por tipo de entrega en el periodo
        /// seleccionado y arma las series de los gráficos
        /// </summary>
        /// <returns>Devuelve una operación de Task</returns>
        private async Task CargarIndicadoresAsync()
        {
            try
            {
                var medico = AppSettings.GetModelo<MedicoInfoModel>();
                if (medico == null)
                    return;

                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                IsBusy = true;

                var response = await ConsultarCitasPorTipoAsync(requestService, urlCitasPorTipo, FechaSeleccionada, medico.ConsultorioId);

                var total = response.Sum(x => x.Cantidad);
                var cantidades = SerieCantidades(response);
                var porcentajes = response.Select((x, i) =>
                {
                    var porcentaje = total == 0 ? 0 : Math.Round(x.Cantidad * 100d / total, 1);
                    return new ItemGraficoModel
                    {
                        Label = x.TipoEntregaCita,
                        Value = porcentaje,
                        ValueLabel = porcentaje + "%",
                        Color = Color.FromHex(_coloresTipo[i % _coloresTipo.Length])
                    };
                }).ToList();

                Performance = new GraficoModel
                {
                    Series = cantidades,
                    MaxValue = response.Count > 0 ? response.Max(x => x.Cantidad) : 0
                };
                WorkedHours = new GraficoModel { Series = porcentajes, MaxValue = 100 };
                SelectedPeriodData = new PeriodoGraficoModel { RingSeries = porcentajes };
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

        /// <summary>
        /// Método que consulta las citas del consultorio por tipo de entrega en el periodo (lo usa
        /// también el inicio del médico)
        /// </summary>
        /// <param name="requestService">Servicio de peticiones</param>
        /// <param name="url">Dirección de la consulta</param>
        /// <param name="periodo">Periodo seleccionado</param>
        /// <param name="consultorioId">Consultorio del médico</param>
        /// <returns>Devuelve las cantidades por tipo de entrega</returns>
        internal static async Task<List<CitasPorTipoResponse>> ConsultarCitasPorTipoAsync(IRequestService requestService, string url, EnumFechas periodo, int consultorioId)
        {
            DateTime fechaInicio = DateTime.Today;
            DateTime fechaFin = DateTime.Today;
            switch (periodo)
            {
                case EnumFechas.UltimaSemana:
                    fechaInicio = DateTime.Today.AddDays(-7);
                    break;
                case EnumFechas.UltimoMes:
                    fechaInicio = DateTime.Today.AddMonths(-1);
                    break;
                case EnumFechas.EsteMes:
                    fechaInicio = ClsUtil.GetPrimerDiaMesActual(DateTime.Now);
                    fechaFin = ClsUtil.GetUltimoDiaMesActual(DateTime.Now);
                    break;
            }

            var request = new DashboardRequest
            {
                FechaInicio = fechaInicio.Date,
                FechaFin = fechaFin.Date.AddDays(1).AddSeconds(-1),
                ConsultorioId = consultorioId
            };

            var response = await requestService.PostAsync<DashboardRequest, List<CitasPorTipoResponse>>(url, request, AppSettings.Token);
            return response ?? new List<CitasPorTipoResponse>();
        }

        /// <summary>
        /// Método que arma la serie de cantidades por tipo de entrega
        /// </summary>
        /// <param name="response">Cantidades por tipo de entrega</param>
        /// <returns>Devuelve la serie del gráfico</returns>
        internal static List<ItemGraficoModel> SerieCantidades(List<CitasPorTipoResponse> response)
        {
            return response.Select((x, i) => new ItemGraficoModel
            {
                Label = x.TipoEntregaCita,
                Value = x.Cantidad,
                ValueLabel = x.Cantidad.ToString(),
                Color = Color.FromHex(_coloresTipo[i % _coloresTipo.Length])
            }).ToList();
        }
        #endregion
    }
}
