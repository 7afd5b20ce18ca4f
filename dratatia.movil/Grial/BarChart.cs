using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Gráfico de barras
    /// </summary>
    public class BarChart : ChartViewAdapter
    {
        public static readonly BindableProperty PointAreaAlphaProperty = BindableProperty.Create(nameof(PointAreaAlpha), typeof(double), typeof(BarChart), 0d);

        /// <summary>
        /// Transparencia del área de cada barra
        /// </summary>
        public double PointAreaAlpha { get => (double)GetValue(PointAreaAlphaProperty); set => SetValue(PointAreaAlphaProperty, value); }
    }
}
