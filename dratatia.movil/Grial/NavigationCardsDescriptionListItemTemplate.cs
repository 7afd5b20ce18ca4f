/*
 * Builds a navigation card in code: an icon label placed beside a vertical stack holding a bold
 * name and a description. The three labels bind to Icon, Name and Description on the current
 * binding context.
 */
using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Tarjeta de navegación con icono, nombre y descripción del elemento
    /// </summary>
    public class NavigationCardsDescriptionListItemTemplate : ContentView
    {
        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public NavigationCardsDescriptionListItemTemplate()
        {
            var icono = new Label { VerticalTextAlignment = TextAlignment.Center };
            // A dynamic resource lets the icon font follow the IconsFontFamily resource even if it
            // is replaced at runtime. The bound Icon text must be a glyph in that font.
            icono.SetDynamicResource(Label.FontFamilyProperty, "IconsFontFamily");
            icono.SetBinding(Label.TextProperty, "Icon");

            var nombre = new Label { FontAttributes = FontAttributes.Bold };
            nombre.SetBinding(Label.TextProperty, "Name");

            var descripcion = new Label();
            descripcion.SetBinding(Label.TextProperty, "Description");

            // Spacing 2 keeps the name and description close together.
            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { icono, new StackLayout { Spacing = 2, Children = { nombre, descripcion } } }
            };
        }
    }
}
