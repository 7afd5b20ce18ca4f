/*
 * Schedule entry with its type, activation and block dates, working and break hours and weekdays,
 * plus a hex color chosen from the schedule type name.
 */
using System;
namespace dratatia.movil.Models
{
    public class HorarioAtencionModel
    {
        public int HorarioAtencionTipoId { get; set; }
        public string HorarioAtencionTipo { get; set; }
        public string FechaActivacion { get; set; }
        public string FechaBloqueo { get; set; }
        public HorarioModel HorarioAtencion { get; set; }
        public HorarioModel HorarioDescanso { get; set; }
        public DiasAtencionModel DiasAtencion { get; set; }

        public string GetHorarioAtencionTipo
        {
            get
            {
                // The name is trimmed and upper-cased before comparing, so ' habitual ' returns
                // '#8DC449'; unknown names get '#265170', and a null HorarioAtencionTipo throws
                // before any comparison.
                if (HorarioAtencionTipo.Trim().ToUpper().Equals("HABITUAL"))
                {
                    return "#8DC449";
                }
                else if (HorarioAtencionTipo.Trim().ToUpper().Equals("OVERBOOKING"))
                {
                    return "#F49231";
                }
                else if (HorarioAtencionTipo.Trim().ToUpper().Equals("DOMICILIARIA"))
                {
                    return "#2377B8";
                }
                else if (HorarioAtencionTipo.Trim().ToUpper().Equals("CASOS ESPECIALES"))
                {
                    return "#EB423D";
                }
                else
                {
                    return "#265170";
                }
            }
        }

    }
}
