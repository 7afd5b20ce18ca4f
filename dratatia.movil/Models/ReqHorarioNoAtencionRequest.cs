/*
 * Records a block on a doctor's schedule: app, facility, consulting room, hierarchy and user ids,
 * a date range as DateTime, an hour range as text, and a description.
 */
using System;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Registro de un bloqueo de horario del médico.
    /// </summary>
    public class ReqHorarioNoAtencionRequest
    {
        public int EmpresaAplicacionId { get; set; }
        public int EstablecimientoSaludId { get; set; }
        public int ConsultorioId { get; set; }
        public int JerarquiaId { get; set; }
        public long UsuarioId { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFin { get; set; }
        public string HoraInicio { get; set; }
        /// <summary>
        /// The end hour property is spelled Horafin here, while HorarioNoAtencionModel names it
        /// HoraFin.
        /// </summary>
        public string Horafin { get; set; }
        public string Descripcion { get; set; }

        public ReqHorarioNoAtencionRequest()
        {
        }
    }
}
