namespace dratatia.movil.Models
{
    /// <summary>
    /// Cuerpo de error que devuelven los servicios.
    /// </summary>
    public class MessageError
    {
        public string Message { get; set; }

        public MessageError()
        {
        }
    }
}
