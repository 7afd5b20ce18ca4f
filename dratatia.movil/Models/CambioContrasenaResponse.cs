namespace dratatia.movil.Models
{
    /// <summary>
    /// Resultado del cambio de contraseña.
    /// </summary>
    public class CambioContrasenaResponse
    {
        public bool EsCambiada { get; set; }
        public string Mensaje { get; set; }

        public CambioContrasenaResponse()
        {
        }
    }
}
