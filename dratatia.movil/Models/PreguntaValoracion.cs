/*
 * Records the answer chosen for one question, keyed by PreguntaId and ValoracionId, with the
 * answer's name and description.
 */
namespace dratatia.movil.Models
{
    /// <summary>
    /// Respuesta elegida para una pregunta.
    /// </summary>
    public class PreguntaValoracion
    {
        public int PreguntaId { get; set; }
        public int ValoracionId { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }

        public PreguntaValoracion()
        {
        }
    }
}
