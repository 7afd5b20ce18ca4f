/*
 * Carries a person's isolation address as city, street and a free-text observation.
 */
namespace dratatia.movil.Models
{
    /// <summary>
    /// Dirección de aislamiento de una persona.
    /// </summary>
    public class UbicacionRequest
    {
        public long PersonaId { get; set; }
        public string ciudad { get; set; }
        public string calle { get; set; }
        /// <summary>
        /// Latitude and longitude are plain doubles with no range check here.
        /// </summary>
        public double latitud { get; set; }
        public double longitud { get; set; }
        public string observacion { get; set; }

        public UbicacionRequest()
        {
        }
    }
}
