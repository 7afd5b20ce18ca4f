namespace dratatia.movil.Models
{
    /// <summary>
    /// Petición de los bloqueos de un médico en un rango de fechas.
    /// </summary>
    public class HorarioNoAtencionRequest
    {
        public long usuarioId { get; set; }
        public string fechaInicio { get; set; }
        public string fechaFin { get; set; }

        public HorarioNoAtencionRequest()
        {
        }
    }
}
