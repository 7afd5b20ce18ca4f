using System;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Bloqueo de horario del médico; Name y Description son el evento que muestra el calendario.
    /// </summary>
    public class HorarioNoAtencionModel
    {
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFin { get; set; }
        public string HoraInicio { get; set; }
        public string HoraFin { get; set; }
        public string Descripcion { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Texto del evento: el rango de horas seguido de la descripción del bloqueo.
        /// </summary>
        public string GetDescripcion
        {
            get
            {
                return $"{HoraInicio} - {HoraFin} {Descripcion}".Trim();
            }
        }

        public HorarioNoAtencionModel()
        {
        }
    }
}
