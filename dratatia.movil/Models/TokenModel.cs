using System.Collections.Generic;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Respuesta del inicio de sesión: el token y los roles del usuario.
    /// </summary>
    public class TokenModel
    {
        public string Token { get; set; }
        public List<RolUsuario> RolUsuarios { get; set; }

        public TokenModel()
        {
        }
    }

    /// <summary>
    /// Rol asignado al usuario.
    /// </summary>
    public class RolUsuario
    {
        public int RolId { get; set; }

        public RolUsuario()
        {
        }
    }
}
