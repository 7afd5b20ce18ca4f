/*
 * Survey definition with questions, rating options and a weight; Mensaje is typed object, so it
 * accepts whatever JSON value the reply carries.
 */
using System.Collections.Generic;

namespace dratatia.movil.Models
{
    public class EncuestaResponse
    {
        public List<Pregunta> Preguntas { get; set; }
        public List<Valoracion> Valoraciones { get; set; }
        public double Peso { get; set; }
        public int EncuestaEvaluacionCriterioId { get; set; }
        public object Mensaje { get; set; }

        public EncuestaResponse()
        {
        }
    }
}
