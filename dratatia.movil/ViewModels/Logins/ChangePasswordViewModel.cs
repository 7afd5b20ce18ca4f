using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.Validations;
using dratatia.movil.ViewModels.Base;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace dratatia.movil.ViewModels.Logins
{
    /// <summary>
    /// Clase ChangePasswordViewModel, cambio de contraseña del usuario autenticado
    /// </summary>
    public class ChangePasswordViewModel : ViewModelBase
    {
        #region Private
        /// <summary>
        /// Url del cambio de contraseña
        /// </summary>
        protected readonly string urlCambioContrasena = AppSettings.AuthenticationEndPoint + "usuario/cambioContrasena";

        private ValidatableObject<string> _usuario;
        private ValidatableObject<string> _actualPassword;
        private ValidatableObject<string> _newPassword;
        private ValidatableObject<string> _confirmPassword;
        #endregion

        #region Properties
        /// <summary>
        /// Usuario (identificación) que cambia su contraseña, solo lectura en la pantalla
        /// </summary>
        public ValidatableObject<string> Usuario
        {
            get => _usuario;
            set
            {
                _usuario = value;
                OnPropertyChanged(nameof(Usuario));
            }
        }

        /// <summary>
        /// Contraseña actual
        /// </summary>
        public ValidatableObject<string> ActualPassword
        {
            get => _actualPassword;
            set
            {
                _actualPassword = value;
                OnPropertyChanged(nameof(ActualPassword));
            }
        }

        /// <summary>
        /// Nueva contraseña
        /// </summary>
        public ValidatableObject<string> NewPassword
        {
            get => _newPassword;
            set
            {
                _newPassword = value;
                OnPropertyChanged(nameof(NewPassword));
            }
        }

        /// <summary>
        /// Confirmación de la nueva contraseña
        /// </summary>
        public ValidatableObject<string> ConfirmPassword
        {
            get => _confirmPassword;
            set
            {
                _confirmPassword = value;
                OnPropertyChanged(nameof(ConfirmPassword));
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Valida y envía el cambio de contraseña
        /// </summary>
        public ICommand ChangePasswordCommand => new AsyncCommand(ChangePasswordAsync);
        #endregion

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public ChangePasswordViewModel()
        {
            _usuario = new ValidatableObject<string>();
            _actualPassword = new ValidatableObject<string>();
            _newPassword = new ValidatableObject<string>();
            _confirmPassword = new ValidatableObject<string>();

            IsEnabled = true;
            AddValidations();
        }

        /// <summary>
        /// Método que muestra el usuario almacenado al iniciar sesión
        /// </summary>
        /// <param name="navigationData">Objeto de navegación (no utilizado)</param>
        /// <returns>Devuelve una operación de Task</returns>
        public override Task InitializeAsync(object navigationData)
        {
            Usuario.Value = AppSettings.GetModelo<Usuario>()?.Identificacion;
            OnPropertyChanged(nameof(Usuario));
            return Task.FromResult(true);
        }

        #region Events
        /// <summary>
        /// Método que valida los campos y envía el cambio; si se cambió regresa a la pantalla
        /// anterior
        /// </summary>
        /// <returns>Devuelve una operación de Task</returns>
        private async Task ChangePasswordAsync()
        {
            try
            {
                IsBusy = true;
                IsEnabled = false;

                if (!Validate() || !await ValidarContrasenas())
                    return;

                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                var request = new CambioContrasenaRequest
                {
                    UsuarioId = AppSettings.UsuarioId,
                    Usuario = Usuario.Value,
                    ContrasenaActual = ActualPassword.Value,
                    ContrasenaNueva = NewPassword.Value
                };

                var response = await requestService.PostAsync<CambioContrasenaRequest, CambioContrasenaResponse>(urlCambioContrasena, request, AppSettings.Token);

                await dialogService.ShowAlertAsync(response?.Mensaje, "Cambio de contraseña", "Aceptar");
                if (response != null && response.EsCambiada)
                {
                    await navigationService.NavigateBackAsync();
                }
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

        #region Methods
        /// <summary>
        /// Método que agrega las validaciones de campo requerido
        /// </summary>
        private void AddValidations()
        {
            _usuario.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Usuario no debe ser vacío" });
            _actualPassword.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Contraseña actual requerida" });
            _newPassword.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Nueva contraseña requerida" });
            _confirmPassword.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Confirmar contraseña" });
        }

        /// <summary>
        /// Método que valida todos los campos por separado, para que cada uno muestre su mensaje
        /// </summary>
        /// <returns>Devuelve verdadero si todos son válidos</returns>
        private bool Validate()
        {
            var isValidUsuario = _usuario.Validate();
            var isValidActual = _actualPassword.Validate();
            var isValidNew = _newPassword.Validate();
            var isValidConfirm = _confirmPassword.Validate();
            return isValidUsuario && isValidActual && isValidNew && isValidConfirm;
        }

        /// <summary>
        /// Método que valida la nueva contraseña con las políticas del
        /// registro (6 a 12 caracteres, letras, una mayúscula y números) e igual a la confirmación
        /// </summary>
        /// <returns>Devuelve verdadero si la nueva contraseña es válida</returns>
        private async Task<bool> ValidarContrasenas()
        {
            var nueva = NewPassword.Value;
            string mensaje = null;

            if (nueva.Length < 6)
                mensaje = "La contraseña debe tener al menos 6 caractéres";
            else if (nueva.Length > 12)
                mensaje = "La contraseña puede tener maximo 12 caractéres";
            else if (!nueva.Any(char.IsLetter))
                mensaje = "La contraseña debe contener letras";
            else if (!nueva.Any(char.IsUpper))
                mensaje = "La contraseña debe contener almenos una letra mayúscula";
            else if (!nueva.Any(char.IsDigit))
                mensaje = "La contraseña debe contener números";
            else if (nueva != ConfirmPassword.Value)
                mensaje = "No coinciden las contraseñas";

            if (mensaje == null)
                return true;

            await dialogService.ShowAlertAsync(mensaje, "Alerta", "Aceptar");
            return false;
        }
        #endregion
    }
}
