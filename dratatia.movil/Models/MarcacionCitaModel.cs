/*
 * Works both ways for marking attendance at an appointment. The fields up to usuarioId describe
 * the mark to record, while mensaje and esMarcada carry the service's answer.
 */
namespace dratatia.movil.Models
{
    /// <summary>
    /// Marcación de asistencia de una cita y su respuesta.
    /// </summary>
    public class MarcacionCitaModel
    {
        public int establecimientoSaludId { get; set; }
        public long citaId { get; set; }
        public int estadoMarcacionId { get; set; }
        public int aplicacionRolId { get; set; }
        public int rolId { get; set; }
        public int horarioAtencionTipoId { get; set; }
        /// <summary>
        /// comentario is free text that goes with the attendance mark.
        /// </summary>
        public string comentario { get; set; }
        public long usuarioId { get; set; }
        public string mensaje { get; set; }
        public bool esMarcada { get; set; }

        public MarcacionCitaModel()
        {
        }
    }
}
