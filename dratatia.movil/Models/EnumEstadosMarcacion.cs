using System.ComponentModel;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Estados de asistencia de una cita. La descripción es el estado que guarda el servicio;
    /// ASISTIDA y NOASISTIÓ son alias para que Enum.TryParse acepte esa descripción sin espacios.
    /// </summary>
    public enum EnumEstadosMarcacion
    {
        [Description("ASISTIDA")]
        Asistida = 4,
        ASISTIDA = Asistida,
        [Description("NO ASISTIÓ")]
        NoAsistida = 5,
        NOASISTIÓ = NoAsistida
    }
}
