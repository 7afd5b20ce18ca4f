using System.Collections.Generic;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Serie de un gráfico de barras o dona con su valor máximo.
    /// </summary>
    public class GraficoModel
    {
        public List<ItemGraficoModel> Series { get; set; }
        public double MaxValue { get; set; }

        public GraficoModel()
        {
        }
    }
}
