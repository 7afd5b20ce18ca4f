/*
 * Describes one survey question with its name, description and image, grouped by
 * AgrupacionPreguntaId and the group's name.
 */
namespace dratatia.movil.Models
{
    /// <summary>
    /// Pregunta de una encuesta.
    /// </summary>
    public class Pregunta
    {
        /// <summary>
        /// PreguntaValoracion carries a PreguntaId field with the same name.
        /// </summary>
        public int PreguntaId { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public string Imagen { get; set; }
        public int AgrupacionPreguntaId { get; set; }
        public string NombreAgrupacionPregunta { get; set; }

        public Pregunta()
        {
        }
    }
}
