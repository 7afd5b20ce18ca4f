namespace dratatia.movil.Models
{
    /// <summary>
    /// Respuesta con el mensaje para el usuario.
    /// </summary>
    public class NotificacionResponse
    {
        public string Mensaje { get; set; }

        public NotificacionResponse()
        {
        }
    }
}
