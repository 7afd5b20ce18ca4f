using Xamarin.Forms;

namespace dratatia.movil.Effects
{
    /// <summary>
    /// Efecto que dibuja la línea inferior de un Entry con el color de LineColorBehavior; lo
    /// implementa cada plataforma
    /// </summary>
    public class EntryLineColorEffect : RoutingEffect
    {
        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public EntryLineColorEffect() : base("dratatia.movil.EntryLineColorEffect")
        {
        }
    }
}
