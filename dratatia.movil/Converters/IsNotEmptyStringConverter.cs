using System;
using System.Globalization;
using Xamarin.Forms;

namespace dratatia.movil.Converters
{
    /// <summary>
    /// Indica si un texto no es nulo ni vacío.
    /// </summary>
    public class IsNotEmptyStringConverter : IValueConverter
    {
        /// <summary>
        /// Método que devuelve verdadero si el texto tiene contenido.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value as string);
        }

        /// <summary>
        /// No se admite la conversión inversa.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
