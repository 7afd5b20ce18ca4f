using System.Collections.Generic;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Indicadores del periodo seleccionado mostrados como anillos.
    /// </summary>
    public class PeriodoGraficoModel
    {
        public List<ItemGraficoModel> RingSeries { get; set; }

        public PeriodoGraficoModel()
        {
        }
    }
}
