/*
 * Update of a person's contact data; Latitud and Longitud are doubles that stay 0 when not set.
 */
namespace dratatia.movil.Models
{
    public class DatosBasicosRequest
    {
        public long PersonaId { get; set; }
        public string Telefono { get; set; }
        public string Email { get; set; }
        public string Direccion { get; set; }
        public double Latitud { get; set; }
        public double Longitud { get; set; }

        public DatosBasicosRequest()
        {
        }
    }
}
