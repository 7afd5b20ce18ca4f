using System;
using System.Globalization;
using Xamarin.Forms;

namespace dratatia.movil.Converters
{
    /// <summary>
    /// Convierte un valor de enumerado en el índice seleccionado de una lista y viceversa.
    /// </summary>
    public class IntEnumConverter : IValueConverter
    {
        /// <summary>
        /// Método que convierte el enumerado en su valor entero.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Enum ? System.Convert.ToInt32(value) : 0;
        }

        /// <summary>
        /// Método que convierte el índice en el valor del enumerado destino.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int indice && targetType.IsEnum ? Enum.ToObject(targetType, indice) : value;
        }
    }
}
