using System;
using System.Globalization;
using Xamarin.Forms;

namespace dratatia.movil.Converters
{
    /// <summary>
    /// Convierte un texto a mayúsculas.
    /// </summary>
    public class ToUpperConverter : IValueConverter
    {
        /// <summary>
        /// Método que devuelve el texto en mayúsculas.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString().ToUpper();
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
