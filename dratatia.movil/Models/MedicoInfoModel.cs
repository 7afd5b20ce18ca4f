/*
 * Keeps the signed-in doctor's ids for health facility, service, consulting room and district,
 * plus the names and avatar shown for them.
 */
namespace dratatia.movil.Models
{
    /// <summary>
    /// Datos del médico que inició sesión: su establecimiento, servicio y consultorio.
    /// </summary>
    public class MedicoInfoModel
    {
        public int EstablecimientoSaludId { get; set; }
        /// <summary>
        /// ServicioId is a short and ConsultorioId an int, the same types CitaDomiciliariaModel
        /// uses for these ids.
        /// </summary>
        public short ServicioId { get; set; }
        public int ConsultorioId { get; set; }
        public int DistritoId { get; set; }
        public string NombreZona { get; set; }
        public string NombreDistrito { get; set; }
        public string Avatar { get; set; }
        public string Servicio { get; set; }
        public string RazonSocial { get; set; }
        public string EstablecimientoSalud { get; set; }

        public MedicoInfoModel()
        {
        }
    }
}
