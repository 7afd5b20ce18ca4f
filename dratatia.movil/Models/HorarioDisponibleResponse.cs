/*
 * Describes one free slot for booking an appointment, together with the ids of the consulting
 * room, priority, delivery type and the schedule rules tied to that slot.
 */
namespace dratatia.movil.Models
{
    /// <summary>
    /// Horario libre para agendar una cita.
    /// </summary>
    public class HorarioDisponibleResponse
    {
        /// <summary>
        /// Fecha and Hora arrive as text rather than DateTime, and HoraFormato is a second text
        /// form of the hour.
        /// </summary>
        public string Fecha { get; set; }
        public string Hora { get; set; }
        public string TipoHorario { get; set; }
        public string HoraFormato { get; set; }
        public int ConsultorioId { get; set; }
        public short Duracion { get; set; }
        public byte CitaPrioridadId { get; set; }
        public short CitaTipoEntregaId { get; set; }
        public long HorarioAtencionCitaTipoEntregaServId { get; set; }
        public long CitaCondTipoEntrJrqServId { get; set; }

        public HorarioDisponibleResponse()
        {
        }
    }
}
