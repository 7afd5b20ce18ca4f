using dratatia.movil.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace dratatia.movil.Helpers
{
    /// <summary>
    /// Clase de utilidades que convierte los horarios del servicio en los de la vista
    /// </summary>
    public static class HorarioUtils
    {
        /// <summary>
        /// Método que convierte los horarios de atención del servicio
        /// </summary>
        /// <param name="horarios">Horarios del servicio</param>
        /// <returns>Devuelve los horarios de atención de la vista</returns>
        public static ObservableCollection<HorarioAtencionModel> GetHorarioAtencion(List<HorarioResponse> horarios)
        {
            return new ObservableCollection<HorarioAtencionModel>((horarios ?? new List<HorarioResponse>()).Select(h => new HorarioAtencionModel
            {
                HorarioAtencionTipoId = h.HorarioAtencionTipoId,
                HorarioAtencionTipo = h.HorarioAtencionTipo,
                FechaActivacion = h.FechaActivacion,
                FechaBloqueo = h.FechaBloqueo,
                HorarioAtencion = h.HorarioAtencion,
                HorarioDescanso = h.HorarioDescanso,
                DiasAtencion = new DiasAtencionModel(h.Dias ?? new List<string>())
            }));
        }
    }
}
