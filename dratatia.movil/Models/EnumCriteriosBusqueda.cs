using System.ComponentModel;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Criterios de búsqueda de citas; el valor se envía como filtroId y la descripción, que se
    /// muestra, es el nombre para que Enum.TryParse la reconozca.
    /// </summary>
    public enum EnumCriteriosBusqueda
    {
        [Description("Cedula")]
        Cedula = 1,
        [Description("Cita")]
        Cita = 2
    }
}
