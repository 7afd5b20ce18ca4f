using System;
using System.Globalization;
using Xamarin.Forms;

namespace dratatia.movil.Converters
{
    /// <summary>
    /// Indica si un valor no es nulo.
    /// </summary>
    public class IsNotNullConverter : IValueConverter
    {
        /// <summary>
        /// Método que devuelve verdadero si el valor no es nulo.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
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
