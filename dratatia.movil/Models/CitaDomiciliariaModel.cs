/*
 * Holds the ids that a special or home appointment request needs: the person, health facility,
 * service, consulting room, channel and an existing appointment.
 */
namespace dratatia.movil.Models
{
    /// <summary>
    /// Solicitud de cita especial o domiciliaria.
    /// </summary>
    public class CitaDomiciliariaModel
    {
        public long PersonaId { get; set; }
        public int EstablecimientoSaludId { get; set; }
        public short ServicioId { get; set; }
        public int ConsultorioId { get; set; }
        public long PersonaCitaExistenteId { get; set; }
        public int CanalId { get; set; }

        public CitaDomiciliariaModel()
        {
        }
    }
}
