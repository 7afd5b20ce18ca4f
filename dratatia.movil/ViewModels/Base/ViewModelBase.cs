using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Dialog;
using dratatia.movil.Services.Navigation;
using dratatia.movil.Services.Request;
using dratatia.movil.ViewModels.Logins;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels.Base
{
    /// <summary>
    /// Clase ViewModelBase
    /// </summary>
    public abstract class ViewModelBase : BindableObject
    {
        /// <summary>
        /// Variable para indicar que esta ocupado
        /// </summary>
        private bool _isBusy;

        /// <summary>
        /// Variable para verificar si esta habilitado
        /// </summary>
        private bool _isEnabled;

        #region Services
        /// <summary>
        /// Variable de IDialogService
        /// </summary>
        protected readonly IDialogService dialogService;

        /// <summary>
        /// Variable de INavigationService
        /// </summary>
        protected readonly INavigationService navigationService;

        /// <summary>
        /// Variable de IRequestService
        /// </summary>
        protected readonly IRequestService requestService;
        #endregion

        #region Properties
        /// <summary>
        /// Getter y Setter de la variable _isBusy
        /// </summary>
		public bool IsBusy
        {
            get => _isBusy;
            set
            {
                // No equality check, so every assignment raises PropertyChanged, even when the
                // value does not change.
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// Getter y Setter de la variable IsEnabled
        /// </summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }
        #endregion

        /// <summary>
        /// Constructor de la clase
        /// </summary>
		public ViewModelBase()
        {
            // The services come from the static Locator, so Locator.Instance.Build must have run
            // before any view model is built.
            dialogService = Locator.Instance.Resolve<IDialogService>();
            navigationService = Locator.Instance.Resolve<INavigationService>();
            requestService = Locator.Instance.Resolve<IRequestService>();
        }

        /// <summary>
        /// Método virtual que sigue el patrón asíncrono blando para recibir 
        /// un objeto de tipo Task
        /// </summary>
        /// <param name="navigationData">Objeto con el cual espera trabajar</param>
        /// <returns>Devuelve una operación de Task</returns>
        public virtual Task InitializeAsync(object navigationData)
		{
			// The default does nothing; subclasses override it to load data when the view is
			// shown.
			return Task.FromResult(false);
		}

		//EVENTO QUE CIERRA SESION

		#region Events
        /// <summary>
        /// Propiedad Getter del evento ExitCommand
        /// </summary>
        public ICommand SyncExitCommand => new AsyncCommand(ExitCommand);

        /// <summary>
        /// Método para cancelar la sesión del usurio
        /// </summary>
        /// <param name="value">Recibe un objeto con el cual espera trabajar</param>
        /// <returns>Devuelve una operación de Task</returns>
        private async Task ExitCommand(object value)
        {
            try
            {
                if (await dialogService.ShowConfirmAsync("Salir, desea continuar?", "Info", "SI", "NO"))
                {
                    // The stored session data is cleared before the Login view is opened.
                    AppSettings.RemoveData();
                    // A short pause between clearing the session and navigating.
                    await Task.Delay(100);
                    await navigationService.NavigateToAsync<LoginViewModel>();
                }
            }
            catch (Exception ex)
            {
                // Rethrows with throw ex, which resets the stack trace to this line.
                throw ex;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Método que realiza logout de la mobile
        /// </summary>
        /// <returns>Devuelve una operación de Task</returns>
        protected async Task LogOut()
        {
            // Same steps as ExitCommand but without asking for confirmation; used when
            // authentication fails.
            AppSettings.RemoveData();
            await Task.Delay(100);
            await navigationService.NavigateToAsync<LoginViewModel>();
        }
        #endregion

        #region Utils
        /// <summary>
        /// Método que devuelve el mensaje obtenido de la respuesta de servicio
        /// </summary>
        /// <param name="mensaje">Parámetro string que se desea convertir en mensaje</param>
        /// <returns>Devuelve una operación asíncrona de String</returns>
        protected async Task<string> ObtenerMensaje(string mensaje)
        {
            try
            {
                MessageError messageError = await Task.Run(() =>
                {
                    // When the body is JSON for MessageError, only its Message is returned.
                    return JsonConvert.DeserializeObject<MessageError>(mensaje);
                });

                // DeserializeObject returns null for an empty or "null" body, and JSON without a
                // Message gives a null Message; the raw text is returned instead.
                if (messageError?.Message != null)
                {
                    return (messageError.Message);
                }
                else
                {
                    return (mensaje);
                }
            }
            catch (Exception ex)
            {
                // Text that is not JSON throws here and is returned unchanged.
                return (mensaje);
            }
        }
        #endregion
    }
}
