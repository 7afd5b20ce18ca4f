namespace dratatia.movil.Models
{
    /// <summary>
    /// Motivo de cita de un servicio.
    /// </summary>
    public class MotivosResponse
    {
        public short CitaMotivoId { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }

        public MotivosResponse()
        {
        }
    }
}
