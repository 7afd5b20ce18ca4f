/*
 * Address split into country, city and street text.
 */
namespace dratatia.movil.Models
{
    public class DetalleDireccion
    {
        public string Pais { get; set; }
        public string Ciudad { get; set; }
        public string Direccion { get; set; }

        public DetalleDireccion()
        {
        }
    }
}
