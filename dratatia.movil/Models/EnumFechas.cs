using System.ComponentModel;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Rangos de fechas de consulta; el valor es la posición en la lista de descripciones.
    /// </summary>
    public enum EnumFechas
    {
        [Description("Hoy")]
        Hoy = 0,
        [Description("Última semana")]
        UltimaSemana = 1,
        [Description("Último mes")]
        UltimoMes = 2,
        [Description("Este mes")]
        EsteMes = 3
    }
}
