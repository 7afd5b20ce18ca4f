using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Máscara que cubre el borde de un encabezado con el color de la página
    /// </summary>
    public class CurvedMask : BoxView
    {
        public static readonly BindableProperty MaskColorProperty = BindableProperty.Create(nameof(MaskColor), typeof(Color), typeof(CurvedMask), Color.Default,
            propertyChanged: (bindable, oldValue, newValue) => ((CurvedMask)bindable).Color = (Color)newValue);

        /// <summary>
        /// Color de la máscara
        /// </summary>
        public Color MaskColor
        {
            get => (Color)GetValue(MaskColorProperty);
            set => SetValue(MaskColorProperty, value);
        }
    }
}
