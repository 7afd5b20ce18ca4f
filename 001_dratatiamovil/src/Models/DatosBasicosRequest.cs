namespace dratatia.movil.Models
{
    /// <summary>
    /// Asks for a person's basic data by id.
    /// </summary>
    public class DatosBasicosRequest
    {
        public long PersonaId { get; set; }

        public DatosBasicosRequest()
        {
        }
    }
}
