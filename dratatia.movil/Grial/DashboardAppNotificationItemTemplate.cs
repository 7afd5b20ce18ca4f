using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Mosaico de notificación del tablero: el icono y el título del elemento
    /// </summary>
    public class DashboardAppNotificationItemTemplate : ContentView
    {
        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public DashboardAppNotificationItemTemplate()
        {
            var icono = new Label { HorizontalTextAlignment = TextAlignment.Center };
            icono.SetDynamicResource(Label.FontFamilyProperty, "IconsFontFamily");
            icono.SetBinding(Label.TextProperty, "Icon");

            var titulo = new Label { HorizontalTextAlignment = TextAlignment.Center };
            titulo.SetBinding(Label.TextProperty, "Title");

            Content = new StackLayout { VerticalOptions = LayoutOptions.Center, Children = { icono, titulo } };
        }
    }
}
