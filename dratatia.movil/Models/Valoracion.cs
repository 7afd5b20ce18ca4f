/*
 * Describes one answer option linked to a question and its question group.
 */
namespace dratatia.movil.Models
{
    /// <summary>
    /// Opción de respuesta de una pregunta.
    /// </summary>
    public class Valoracion
    {
        public int ValoracionId { get; set; }
        public int PreguntaId { get; set; }
        public int AgrupacionPreguntaId { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// Selected is a settable flag that starts false, since bool defaults to false.
        /// </summary>
        public bool Selected { get; set; }

        public Valoracion()
        {
        }
    }
}
