using System;
using System.Globalization;
using Xamarin.Forms;

namespace dratatia.movil.Converters
{
    /// <summary>
    /// Niega un valor booleano.
    /// </summary>
    public class NegateBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Método que devuelve el valor negado.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool valor && valor);
        }

        /// <summary>
        /// Método que devuelve el valor negado.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool valor && valor);
        }
    }
}
