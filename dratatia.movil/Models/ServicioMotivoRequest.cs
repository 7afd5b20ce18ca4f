namespace dratatia.movil.Models
{
    /// <summary>
    /// Petición de los motivos de un servicio.
    /// </summary>
    public class ServicioMotivoRequest
    {
        public int ServicioId { get; set; }
        public long PersonaId { get; set; }
        public int EstablecimientoSaludId { get; set; }

        public ServicioMotivoRequest()
        {
        }
    }
}
