using dratatia.movil.Helpers;
using dratatia.movil.ViewModels.Base;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace dratatia.movil.ViewModels.Logins
{
    /// <summary>
    /// Clase ConfiguracionViewModel, habilita o deshabilita el ingreso con huella digital
    /// (AppSettings.IsFingerPrint)
    /// </summary>
    public class ConfiguracionViewModel : ViewModelBase
    {
        #region Private
        private bool _esHabilitado;
        private string _tituloBoton;
        #endregion

        #region Properties
        /// <summary>
        /// Indica si el botón está habilitado
        /// </summary>
        public bool EsHabilitado
        {
            get => _esHabilitado;
            set
            {
                _esHabilitado = value;
                OnPropertyChanged(nameof(EsHabilitado));
            }
        }

        /// <summary>
        /// Texto del botón según el estado de la huella digital
        /// </summary>
        public string TituloBoton
        {
            get => _tituloBoton;
            set
            {
                _tituloBoton = value;
                OnPropertyChanged(nameof(TituloBoton));
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Cambia el estado de la huella digital
        /// </summary>
        public ICommand ConfigurarFingerPrintCommand => new AsyncCommand(ConfigurarFingerPrintAsync);
        #endregion

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public ConfiguracionViewModel()
        {
            EsHabilitado = true;
            ActualizarTitulo();
        }

        #region Methods
        /// <summary>
        /// Método que pone el texto del botón según AppSettings.IsFingerPrint
        /// </summary>
        private void ActualizarTitulo()
        {
            TituloBoton = AppSettings.IsFingerPrint ? "Deshabilitar huella digital" : "Habilitar huella digital";
        }
        #endregion

        #region Events
        /// <summary>
        /// Método que habilita o deshabilita la huella digital
        /// </summary>
        /// <returns>Devuelve una operación de Task</returns>
        private async Task ConfigurarFingerPrintAsync()
        {
            try
            {
                EsHabilitado = false;
                AppSettings.IsFingerPrint = !AppSettings.IsFingerPrint;
                ActualizarTitulo();
                await dialogService.ShowAlertAsync(AppSettings.IsFingerPrint ? "Huella digital habilitada" : "Huella digital deshabilitada", "Configuración", "Aceptar");
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
            finally
            {
                EsHabilitado = true;
            }
        }
        #endregion
    }
}
