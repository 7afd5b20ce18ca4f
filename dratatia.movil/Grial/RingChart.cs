/*
 * Chart adapter that shows a single value as text in one label, which is its whole content.
 * Changing Value, RingChartLabel or RingChartValueLabel re-runs the static Actualizar, which
 * rebuilds the label text. The text color is pushed straight onto the label. The constructor sets
 * the content and calls Actualizar once, so text exists before any property changes. This class
 * stores ValueColor and both font sizes but does not apply them.
 */
using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Gráfico de anillo de un solo valor: muestra su etiqueta y su valor
    /// </summary>
    public class RingChart : ChartViewAdapter
    {
        /// <summary>
        /// Value, RingChartLabel and RingChartValueLabel share the Actualizar callback, so a change
        /// to any one of them rewrites the whole text.
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(RingChart), 0d, propertyChanged: Actualizar);

        public static readonly BindableProperty ValueColorProperty = BindableProperty.Create(nameof(ValueColor), typeof(Color), typeof(RingChart), Color.Default);

        public static readonly BindableProperty RingChartLabelProperty = BindableProperty.Create(nameof(RingChartLabel), typeof(string), typeof(RingChart), null, propertyChanged: Actualizar);

        public static readonly BindableProperty RingChartLabelFontSizeProperty = BindableProperty.Create(nameof(RingChartLabelFontSize), typeof(double), typeof(RingChart), 14d);

        /// <summary>
        /// The texto field is already initialized when this callback runs. The callback does not
        /// fire for the default value, so the label keeps its own color until this property is set.
        /// </summary>
        public static readonly BindableProperty RingChartTextColorProperty = BindableProperty.Create(nameof(RingChartTextColor), typeof(Color), typeof(RingChart), Color.Default,
            propertyChanged: (bindable, oldValue, newValue) => ((RingChart)bindable).texto.TextColor = (Color)newValue);

        /// <summary>
        /// When this is not null, its text replaces the numeric Value in the display.
        /// </summary>
        public static readonly BindableProperty RingChartValueLabelProperty = BindableProperty.Create(nameof(RingChartValueLabel), typeof(string), typeof(RingChart), null, propertyChanged: Actualizar);

        public static readonly BindableProperty RingChartValueLabelFontSizeProperty = BindableProperty.Create(nameof(RingChartValueLabelFontSize), typeof(double), typeof(RingChart), 14d);

        /// <summary>
        /// Etiqueta que muestra el valor
        /// </summary>
        private readonly Label texto = new Label();

        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }

        public Color ValueColor { get => (Color)GetValue(ValueColorProperty); set => SetValue(ValueColorProperty, value); }

        public string RingChartLabel { get => (string)GetValue(RingChartLabelProperty); set => SetValue(RingChartLabelProperty, value); }

        public double RingChartLabelFontSize { get => (double)GetValue(RingChartLabelFontSizeProperty); set => SetValue(RingChartLabelFontSizeProperty, value); }

        public Color RingChartTextColor { get => (Color)GetValue(RingChartTextColorProperty); set => SetValue(RingChartTextColorProperty, value); }

        public string RingChartValueLabel { get => (string)GetValue(RingChartValueLabelProperty); set => SetValue(RingChartValueLabelProperty, value); }

        public double RingChartValueLabelFontSize { get => (double)GetValue(RingChartValueLabelFontSizeProperty); set => SetValue(RingChartValueLabelFontSizeProperty, value); }

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public RingChart()
        {
            Content = texto;
            // The callbacks do not run for default values, so the text is built by hand here. With
            // the defaults the label shows "0".
            Actualizar(this, null, null);
        }

        /// <summary>
        /// Método que muestra la etiqueta y el valor, o el texto del valor si se asignó
        /// </summary>
        private static void Actualizar(BindableObject bindable, object oldValue, object newValue)
        {
            var grafico = (RingChart)bindable;
            // Only null falls back to Value. An empty string is kept and shows a blank value.
            // Value.ToString() follows the current culture, so 72.5 may appear as "72.5" or
            // "72,5".
            string valor = grafico.RingChartValueLabel ?? grafico.Value.ToString();
            // Example: label "Sales" with value 72.5 gives "Sales: 72.5". A null or empty label
            // shows the value alone.
            grafico.texto.Text = string.IsNullOrEmpty(grafico.RingChartLabel) ? valor : $"{grafico.RingChartLabel}: {valor}";
        }
    }
}
