namespace dratatia.movil.Models
{
    /// <summary>
    /// Petición de servicios de un paciente o de una cita.
    /// </summary>
    public class ServicioRequest
    {
        public long PacienteId { get; set; }
        public long EstablecimientoSaludId { get; set; }
        public int TipoServicioId { get; set; }
        public long CitaId { get; set; }
        public int CitaTipoEntregaId { get; set; }
        public short ServicioId { get; set; }

        public ServicioRequest()
        {
        }
    }
}
