using Xamarin.Forms;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Punto de una serie de gráfico: etiqueta, valor, color y texto del valor.
    /// </summary>
    public class ItemGraficoModel
    {
        public string Label { get; set; }
        public double Value { get; set; }
        public Color Color { get; set; }
        public string ValueLabel { get; set; }

        public ItemGraficoModel()
        {
        }
    }
}
