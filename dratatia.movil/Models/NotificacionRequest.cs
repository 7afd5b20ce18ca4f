namespace dratatia.movil.Models
{
    /// <summary>
    /// Solicitud de envío de una notificación por correo.
    /// </summary>
    public class NotificacionRequest
    {
        public string documento { get; set; }
        public string tipoNotificacion { get; set; }
        public string empresaAplicacionId { get; set; }

        public NotificacionRequest()
        {
        }
    }
}
