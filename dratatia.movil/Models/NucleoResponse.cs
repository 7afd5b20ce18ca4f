namespace dratatia.movil.Models
{
    /// <summary>
    /// Integrante del núcleo familiar del usuario; el primero es el propio usuario.
    /// </summary>
    public class NucleoResponse
    {
        public long PersonaId { get; set; }
        public long PacienteId { get; set; }
        public long EstablecimientoId { get; set; }
        public string NombreEstablecimiento { get; set; }
        public string NombreCompleto { get; set; }
        public string RelacionFamiliar { get; set; }
        public string ImagenRelacionFamiliar { get; set; }

        public NucleoResponse()
        {
        }
    }
}
