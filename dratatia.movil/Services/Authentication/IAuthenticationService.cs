using System.Threading.Tasks;

namespace dratatia.movil.Services.Authentication
{
    /// <summary>
    /// Interfaz del servicio de autenticación
    /// </summary>
    public interface IAuthenticationService
    {
        /// <summary>
        /// Indica si hay una sesión guardada
        /// </summary>
        bool IsAuthenticated { get; }

        /// <summary>
        /// Método que inicia sesión y guarda los datos del usuario
        /// </summary>
        /// <param name="userName">Nombre de usuario</param>
        /// <param name="password">Contraseña</param>
        /// <param name="playerId">Identificador de notificaciones del dispositivo</param>
        /// <returns>Devuelve verdadero si la sesión se inició</returns>
        Task<bool> LoginAsync(string userName, string password, string playerId);

        /// <summary>
        /// Método que indica si el usuario tiene una sesión válida
        /// </summary>
        /// <returns>Devuelve verdadero si hay sesión</returns>
        Task<bool> UserIsAuthenticatedAndValidAsync();
    }
}
