/*
 * Holds a single date kept as text.
 */
namespace dratatia.movil.Models
{
    public class DisponibilidadSemanal
    {
        public string Fecha { get; set; }

        public DisponibilidadSemanal()
        {
        }
    }
}
