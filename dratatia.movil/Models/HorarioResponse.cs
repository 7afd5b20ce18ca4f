using System.Collections.Generic;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Horario de atención de un consultorio tal como lo envía el servicio; los días son nombres en mayúsculas sin tildes.
    /// </summary>
    public class HorarioResponse
    {
        public int HorarioAtencionTipoId { get; set; }
        public string HorarioAtencionTipo { get; set; }
        public string FechaActivacion { get; set; }
        public string FechaBloqueo { get; set; }
        public HorarioModel HorarioAtencion { get; set; }
        public HorarioModel HorarioDescanso { get; set; }
        public List<string> Dias { get; set; }

        public HorarioResponse()
        {
        }
    }
}
