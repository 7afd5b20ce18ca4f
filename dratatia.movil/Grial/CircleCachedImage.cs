/*
 * Extends the FFImageLoading cached image with two bindable settings: border thickness and border
 * color. Both are stored in the bindable property system. The class only declares them and draws
 * nothing with them itself.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Imagen circular con borde
    /// </summary>
    public class CircleCachedImage : CachedImage
    {
        /// <summary>
        /// The default is 0, so there is no border thickness until one is set or bound.
        /// </summary>
        public static readonly BindableProperty BorderSizeProperty = BindableProperty.Create(nameof(BorderSize), typeof(double), typeof(CircleCachedImage), 0d);

        /// <summary>
        /// Color.Default means "no color chosen" rather than a concrete color.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CircleCachedImage), Color.Default);

        /// <summary>
        /// Grosor del borde
        /// </summary>
        public double BorderSize
        {
            get => (double)GetValue(BorderSizeProperty);
            set => SetValue(BorderSizeProperty, value);
        }

        /// <summary>
        /// Color del borde
        /// </summary>
        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }
    }
}
