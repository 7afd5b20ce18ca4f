namespace dratatia.movil.Models
{
    /// <summary>
    /// Respuesta genérica con su resultado.
    /// </summary>
    public class Response
    {
        public bool IsSuccess { get; set; }
        public object Result { get; set; }

        public Response()
        {
        }
    }
}
