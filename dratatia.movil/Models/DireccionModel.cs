/*
 * Holds a patient's registered address: street, intersection and address type as text, plus map
 * coordinates as doubles that stay 0 until set.
 */
namespace dratatia.movil.Models
{
    /// <summary>
    /// Dirección registrada de un paciente.
    /// </summary>
    public class DireccionModel
    {
        public string Calle { get; set; }
        public string Interseccion { get; set; }
        public string DireccionTipo { get; set; }
        public double Latitud { get; set; }
        public double Longitud { get; set; }

        public DireccionModel()
        {
        }
    }
}
