/*
 * Drives the sign-in screen. It holds two validated text fields, four commands and a location
 * request that starts when the view model is built. Sign-in validates both fields, waits for the
 * OneSignal player id and checks connectivity. It then calls the authentication service and, on
 * success, sets global AppSettings flags and navigates to the main view model. IsBusy and
 * IsEnabled are busy state that each sign-in attempt raises and a finally block resets.
 */
using Com.OneSignal;
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.Validations;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.ViewModels.Navigation;
using Plugin.Permissions.Abstractions;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;

namespace dratatia.movil.ViewModels.Logins
{
    public class LoginViewModel : ViewModelBase
    {
        private readonly IAuthenticationService _authenticationService;

        /// <summary>
        /// Both fields are created in the constructor and get their not-empty rules in
        /// AddValidations; the setters replace the whole object and raise change notification so
        /// bindings follow the new instance.
        /// </summary>
        private ValidatableObject<string> _userName;
        private ValidatableObject<string> _password;

        public ValidatableObject<string> UserName
        {
            get => _userName;
            set
            {
                _userName = value;
                OnPropertyChanged(nameof(UserName));
            }
        }

        public ValidatableObject<string> Password
        {
            get => _password;
            set
            {
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        public LoginViewModel(IAuthenticationService authenticationService)
        {
            _authenticationService = authenticationService;
            _userName = new ValidatableObject<string>();
            _password = new ValidatableObject<string>();

           
            // ConfiguracionInicial is async void, so the constructor returns before the location
            // request finishes and its exceptions never reach the caller.
            IsEnabled = true;
            AppSettings.EsRegistroUsuario = false;
            ConfiguracionInicial();
            AddValidations();
        }

       
        /*
        * EVENTOS DE BOTONES
        */

        public ICommand SignInCommand => new AsyncCommand(SignInAsync);
        /// <summary>
        /// Each of these getters builds a new AsyncCommand, so every read of the property returns a
        /// distinct command object.
        /// </summary>
        public ICommand RegistroUsuarioCommand => new AsyncCommand(RegistroUsuarioAsync);
        public ICommand RecuperarContrasenaCommand => new AsyncCommand(RecuperarContrasenaAsync);
        public ICommand LoginHuellaCommand => new AsyncCommand(LoginFingerPrint);


        /*
         * EVENTOS SELECCION
         */

        private async Task SignInAsync()
        {
            try
            {
                // IsEnabled is dropped before any await; every exit, including a failed validation
                // and the early return on no connection, restores both flags in the finally block.
                IsBusy = true;
                IsEnabled = false;

                if (Validate())
                {
                    string _playerId = "";
#pragma warning disable CS0618
                    // The callback writes the id into the captured local whenever OneSignal
                    // delivers it; the fixed three-second delay below gives it time to run, and if
                    // it has not fired by then the login is sent with an empty player id.
                    OneSignal.Current.IdsAvailable((playerID, pushToken) => { _playerId = playerID; });
#pragma warning restore CS0618
                    await Task.Delay(3000);
                    if (!UtilCrossPlataform.VerificarConexion())
                    {
                        await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                        return;
                    }

                    // A false result leaves the user on this screen with no message; only
                    // ServiceAuthenticationException produces the wrong-credentials alert, and any
                    // other exception gets the generic retry alert.
                    if (await _authenticationService.LoginAsync(UserName.Value, Password.Value, _playerId))
                    {
                        IsBusy = false;
                        IsEnabled = true;
                        AppSettings.EsLogin = true;
                        AppSettings.NumeroMarcado = AppSettings.MSPNumero;
                        await navigationService.NavigateToAsync<MainViewModel>();
                    }
                }
            }
            catch (ServiceAuthenticationException)
            {
                await dialogService.ShowAlertAsync("Usuario y/o contraseña incorrecta intente nuevamente", "Login Error", "Ok");
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync("Por favor, intente nuevamente", "Login error", "Ok");
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }

        private async Task RegistroUsuarioAsync()
        {
            try
            {
                IsBusy = true;

                await navigationService.NavigateToAsync<RegistroUsuarioViewModel>();
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Ok");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task RecuperarContrasenaAsync()
        {
            try
            {
                await navigationService.NavigateToAsync<RecuperarContrasenaViewModel>();
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Ok");
            }
        }

        private async Task LoginFingerPrint()
        {
            try
            {
                // Only the not-configured case does anything visible; when IsFingerPrint is true
                // the method just resets the busy flags.
                if (!AppSettings.IsFingerPrint) { 
                    await dialogService.ShowAlertAsync("Debe configurar su huella en el menú configuración despues de iniciar sesión", "Alerta", "Ok");
                    return;
                }
                IsBusy = false;
                IsEnabled = true;
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Ok");
            }
        }


        //--- methods ---//
        private async void ConfiguracionInicial()
        {
            try
            {
                // The location result is discarded; FeatureNotEnabledException is swallowed, while
                // any other failure hands off to the permission check for Location.
                await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));
            }
            catch (FeatureNotEnabledException)
            {
                // Handle not enabled on device exception
            }
            catch (Exception)
            {
                // Unable to get location
                 await UtilCrossPlataform.ValidarPermisoConfiguracion(Permission.Location);
            }
        }

        private void AddValidations()
        {
            _userName.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Usuario no debe ser vacío" });
            _password.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Contraseña no debe ser vacío" });
        }
        private bool Validate()
        {

            // Both are evaluated before combining so each field runs its rules and sets its own
            // error state; a single && expression would skip the password whenever the user name
            // fails.
            var isValidUser = _userName.Validate();
            var isValidPassword = _password.Validate();
            return isValidUser && isValidPassword;
        }
    }


}
