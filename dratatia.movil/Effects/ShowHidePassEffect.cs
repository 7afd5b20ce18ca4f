using Xamarin.Forms;

namespace dratatia.movil.Effects
{
    /// <summary>
    /// Efecto que agrega a un Entry de contraseña el icono para mostrarla u ocultarla; lo
    /// implementa cada plataforma
    /// </summary>
    public class ShowHidePassEffect : RoutingEffect
    {
        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public ShowHidePassEffect() : base("dratatia.movil.ShowHidePassEffect")
        {
        }
    }
}
