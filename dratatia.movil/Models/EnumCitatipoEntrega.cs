using System.ComponentModel;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Tipo de cita que se agenda a partir de una cita atendida.
    /// </summary>
    public enum EnumCitatipoEntrega
    {
        [Description("Subsecuente")]
        Subsecuente = 2,
        [Description("Interconsulta")]
        Interconsulta = 3
    }
}
