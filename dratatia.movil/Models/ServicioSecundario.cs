namespace dratatia.movil.Models
{
    /// <summary>
    /// Servicio secundario de un grupo de servicios.
    /// </summary>
    public class ServicioSecundario
    {
        public int ServicioId { get; set; }
        public string Nombre { get; set; }
        public string Mensaje { get; set; }
        public string MensajeGuardadoCita { get; set; }

        public ServicioSecundario()
        {
        }
    }
}
