namespace dratatia.movil.Models
{
    /// <summary>
    /// Petición de los horarios de un médico.
    /// </summary>
    public class HorarioRequest
    {
        public long usuarioId { get; set; }

        public HorarioRequest()
        {
        }
    }
}
