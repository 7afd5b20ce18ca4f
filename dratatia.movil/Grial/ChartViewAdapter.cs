/*
 * Renders a chart's series as a vertical list of text labels instead of a drawn chart. ItemsSource
 * is passed on to an inner StackLayout as its bindable-layout source. The item template set in the
 * constructor binds each label to the whole item through a private converter, which reads the
 * item's Label and Value properties by reflection. The other properties only keep their values for
 * bindings, and BarChart adds one more of the same kind.
 */
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Base de los gráficos: muestra cada elemento de la serie como una etiqueta "Label: Value"
    /// </summary>
    public class ChartViewAdapter : ContentView
    {
        /// <summary>
        /// Each change hands the new sequence to the inner StackLayout, where BindableLayout builds
        /// one label per element from the constructor's template; the layout, not this view, then
        /// holds the labels.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartViewAdapter), null,
            propertyChanged: (bindable, oldValue, newValue) => BindableLayout.SetItemsSource(((ChartViewAdapter)bindable).serie, (IEnumerable)newValue));

        /// <summary>
        /// These properties hold defaults only: 0 for the numbers, Color.Default for the colors,
        /// horizontal label orientations, PointMode.None, animation on and value labels off.
        /// </summary>
        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(nameof(MaxValue), typeof(double), typeof(ChartViewAdapter), 0d);

        public static readonly BindableProperty AreaAlphaProperty = BindableProperty.Create(nameof(AreaAlpha), typeof(double), typeof(ChartViewAdapter), 0d);

        public static readonly BindableProperty DefaultEntryColorProperty = BindableProperty.Create(nameof(DefaultEntryColor), typeof(Color), typeof(ChartViewAdapter), Color.Default);

        public static readonly BindableProperty IsAnimatedProperty = BindableProperty.Create(nameof(IsAnimated), typeof(bool), typeof(ChartViewAdapter), true);

        public static readonly BindableProperty LabelColorProperty = BindableProperty.Create(nameof(LabelColor), typeof(Color), typeof(ChartViewAdapter), Color.Default);

        public static readonly BindableProperty LabelOrientationProperty = BindableProperty.Create(nameof(LabelOrientation), typeof(Microcharts.Orientation), typeof(ChartViewAdapter), Microcharts.Orientation.Horizontal);

        public static readonly BindableProperty LabelTextSizeProperty = BindableProperty.Create(nameof(LabelTextSize), typeof(double), typeof(ChartViewAdapter), 0d);

        public static readonly BindableProperty PointModeProperty = BindableProperty.Create(nameof(PointMode), typeof(Microcharts.PointMode), typeof(ChartViewAdapter), Microcharts.PointMode.None);

        public static readonly BindableProperty ShowValueLabelProperty = BindableProperty.Create(nameof(ShowValueLabel), typeof(bool), typeof(ChartViewAdapter), false);

        public static readonly BindableProperty ValueLabelOrientationProperty = BindableProperty.Create(nameof(ValueLabelOrientation), typeof(Microcharts.Orientation), typeof(ChartViewAdapter), Microcharts.Orientation.Horizontal);

        /// <summary>
        /// Contenedor de las etiquetas de la serie
        /// </summary>
        private readonly StackLayout serie = new StackLayout();

        /// <summary>
        /// Serie del gráfico; cada elemento se muestra por sus propiedades Label y Value
        /// </summary>
        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

        public double MaxValue { get => (double)GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value); }

        public double AreaAlpha { get => (double)GetValue(AreaAlphaProperty); set => SetValue(AreaAlphaProperty, value); }

        public Color DefaultEntryColor { get => (Color)GetValue(DefaultEntryColorProperty); set => SetValue(DefaultEntryColorProperty, value); }

        public bool IsAnimated { get => (bool)GetValue(IsAnimatedProperty); set => SetValue(IsAnimatedProperty, value); }

        public Color LabelColor { get => (Color)GetValue(LabelColorProperty); set => SetValue(LabelColorProperty, value); }

        public Microcharts.Orientation LabelOrientation { get => (Microcharts.Orientation)GetValue(LabelOrientationProperty); set => SetValue(LabelOrientationProperty, value); }

        public double LabelTextSize { get => (double)GetValue(LabelTextSizeProperty); set => SetValue(LabelTextSizeProperty, value); }

        public Microcharts.PointMode PointMode { get => (Microcharts.PointMode)GetValue(PointModeProperty); set => SetValue(PointModeProperty, value); }

        public bool ShowValueLabel { get => (bool)GetValue(ShowValueLabelProperty); set => SetValue(ShowValueLabelProperty, value); }

        public Microcharts.Orientation ValueLabelOrientation { get => (Microcharts.Orientation)GetValue(ValueLabelOrientationProperty); set => SetValue(ValueLabelOrientationProperty, value); }

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public ChartViewAdapter()
        {
            // The path "." binds each label's Text to the element itself, so the converter
            // receives the whole element and any element type can be shown.
            BindableLayout.SetItemTemplate(serie, new DataTemplate(() =>
            {
                var etiqueta = new Label();
                etiqueta.SetBinding(Label.TextProperty, new Binding(".", converter: new TextoElementoConverter()));
                return etiqueta;
            }));
            Content = serie;
        }

        /// <summary>
        /// Convierte un elemento de la serie en el texto "Label: Value"
        /// </summary>
        private class TextoElementoConverter : IValueConverter
        {
            /// <summary>
            /// Looks up public properties named Label and Value on the element's runtime type, so
            /// any class or anonymous type with those names works.
            /// </summary>
            public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
            {
                // A null element yields a null text and so an empty label.
                if (value == null)
                {
                    return null;
                }
                // A type that lacks one of these properties gives null here instead of throwing.
                object etiqueta = value.GetType().GetProperty("Label")?.GetValue(value);
                object valor = value.GetType().GetProperty("Value")?.GetValue(value);
                // For Label "Lun" and Value 3 the text is "Lun: 3"; with only Value 3 it is ": 3";
                // when both are missing or null, as for a plain number 5, ToString gives "5".
                return etiqueta == null && valor == null ? value.ToString() : $"{etiqueta}: {valor}";
            }

            /// <summary>
            /// The labels only display this text, so the binding never converts back; any call here
            /// throws.
            /// </summary>
            public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
            {
                throw new System.NotSupportedException();
            }
        }
    }
}
