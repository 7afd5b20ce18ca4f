using System;
using System.Globalization;
using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Convierte el tipo de una notificación en su color
    /// </summary>
    public class NotificationConverter : IValueConverter
    {
        /// <summary>
        /// Método que devuelve el color del tipo: error rojo, advertencia naranja, éxito verde y
        /// cualquier otro azul
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string tipo = value?.ToString().ToUpperInvariant() ?? string.Empty;
            if (tipo.Contains("ERROR")) return Color.FromHex("#E1211C");
            if (tipo.Contains("WARNING")) return Color.FromHex("#F49231");
            if (tipo.Contains("SUCCESS")) return Color.FromHex("#8DC449");
            return Color.FromHex("#2377B8");
        }

        /// <summary>
        /// No se admite la conversión inversa
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
