using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace dratatia.movil.Converters
{
    /// <summary>
    /// Obtiene el primer mensaje de una lista de errores de validación.
    /// </summary>
    public class FirstValidationErrorConverter : IValueConverter
    {
        /// <summary>
        /// Método que devuelve el primer error, o null si no hay.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as IEnumerable<string>)?.FirstOrDefault();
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
