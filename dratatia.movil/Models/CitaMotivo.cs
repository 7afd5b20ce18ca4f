/*
 * Appointment reason with its id, priority id and display name.
 */
namespace dratatia.movil.Models
{
    public class CitaMotivo
    {
        public short CitaMotivoId { get; set; }
        public byte CitaPrioridadId { get; set; }
        public string Nombre { get; set; }
    }
}
