/*
 * Carries a patient's administrative location as zone, district, province and city names, plus the
 * district's hierarchy id as an int.
 */
namespace dratatia.movil.Models
{
    /// <summary>
    /// Ubicación administrativa del paciente.
    /// </summary>
    public class PersonaDireccionResponse
    {
        public string NombreZona { get; set; }
        public string NombreDistrito { get; set; }
        public int JerarquiaDistritoId { get; set; }
        public string NombreProvincia { get; set; }
        public string NombreCiudad { get; set; }

        public PersonaDireccionResponse()
        {
        }
    }
}
