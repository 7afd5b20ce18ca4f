using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Gráfico de dona
    /// </summary>
    public class DonutChart : ChartViewAdapter
    {
        public static readonly BindableProperty UseEntryValuesAsLabelsProperty = BindableProperty.Create(nameof(UseEntryValuesAsLabels), typeof(bool), typeof(DonutChart), false);

        /// <summary>
        /// Indica si los valores se usan como etiquetas
        /// </summary>
        public bool UseEntryValuesAsLabels { get => (bool)GetValue(UseEntryValuesAsLabelsProperty); set => SetValue(UseEntryValuesAsLabelsProperty, value); }
    }
}
