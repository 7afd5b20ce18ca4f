using dratatia.movil.Effects;
using System.Linq;
using Xamarin.Forms;

namespace dratatia.movil.Behaviors
{
    /// <summary>
    /// Propiedad adjunta con el color de la línea inferior de un Entry; al asignarla se agrega el
    /// efecto que la dibuja
    /// </summary>
    public class LineColorBehavior
    {
        public static readonly BindableProperty LineColorProperty = BindableProperty.CreateAttached(
                    "LineColor",
                    typeof(Color),
                    typeof(LineColorBehavior),
                    Color.Default,
                    propertyChanged: PropertyChanged);

        /// <summary>
        /// Un color asignado agrega el efecto una sola vez; el color por defecto lo quita.
        /// </summary>
        private static void PropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            View view = bindable as View;
            if (view == null)
            {
                return;
            }

            Effect efecto = view.Effects.FirstOrDefault(e => e is EntryLineColorEffect);
            if ((Color)newValue == Color.Default)
            {
                if (efecto != null)
                {
                    view.Effects.Remove(efecto);
                }
            }
            else if (efecto == null)
            {
                view.Effects.Add(new EntryLineColorEffect());
            }
        }

        public static Color GetLineColor(BindableObject bindableObject)
        {
            return (Color)bindableObject.GetValue(LineColorProperty);
        }
        public static void SetLineColor(BindableObject bindableObject, Color value)
        {
            bindableObject.SetValue(LineColorProperty, value);
        }
    }
}
