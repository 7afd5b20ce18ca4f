/*
 * Appointment state names and their display colors, held as public static fields rather than
 * constants, so an assignment anywhere changes every later comparison in CitaHistorialResponse.
 */
namespace dratatia.movil.Models
{
    public class EnumEstadoCitas
    {
        public EnumEstadoCitas()
        {
        }
        public static string NombreAsignado = "ASIGNADA";
        public static string NombreCancelada = "CANCELADA";
        public static string ColorAsignado = "#075EA6";
        public static string ColorCancelada = "#E1211C";
        public static string SinColor = "#8c8c8c";
    }
}
