/*
 * Carries a password change request: the user's id and name together with the current and the new
 * password.
 */
namespace dratatia.movil.Models
{
    /// <summary>
    /// Solicitud de cambio de contraseña.
    /// </summary>
    public class CambioContrasenaRequest
    {
        public long UsuarioId { get; set; }
        public string Usuario { get; set; }
        public string ContrasenaActual { get; set; }
        public string ContrasenaNueva { get; set; }

        public CambioContrasenaRequest()
        {
        }
    }
}
