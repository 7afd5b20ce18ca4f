/*
 * Query for health facilities by patient, district and service ids.
 */
namespace dratatia.movil.Models
{
    public class EstablecimientoSaludRequest
    {
        public long PacienteId { get; set; }
        public int DistritoId { get; set; }
        public int ServicioId { get; set; }

        public EstablecimientoSaludRequest()
        {
        }
    }
}
