using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Etiqueta con fondo de esquinas redondeadas; el redondeo lo da su estilo
    /// </summary>
    public class RoundedLabel : Label
    {
    }
}
