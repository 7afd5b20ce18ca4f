/*
 * Builds the view for one selected day: a square-cornered frame coloured from the app's
 * "PrimaryColor" resource, holding a vertical stack of three centred white labels bound to a
 * month, a day number and a day name.
 */
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using dratatia.movil.ViewModels.Cita;
using FFImageLoading.Svg.Forms;

namespace dratatia.movil.Views.Cita
{
    public partial class CitaEspecialPage : ContentPage
    {
        /// <summary>
        /// Each call creates a new, separate tree of controls, so the returned view can be placed
        /// more than once without sharing controls.
        /// </summary>
        private View CrearPlantillaDia()
        {
            var frameDias = new Frame
            {
                StyleId = "FrameDias",
                Margin = new Thickness(2),
                Padding = new Thickness(25, 25, 25, 25),
                BorderColor = Xamarin.Forms.Color.White,
                CornerRadius = 0f,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.Center
            };
            // A dynamic resource, not a fixed colour, so the background follows any later change
            // to "PrimaryColor"; the white labels rely on it for contrast.
            frameDias.SetDynamicResource(VisualElement.BackgroundColorProperty, "PrimaryColor");

            var contenedor = new StackLayout
            {
                StyleId = "Contenedor",
                Orientation = StackOrientation.Vertical
            };

            var mesTexto = new Label
            {
                StyleId = "MesTexto",
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Xamarin.Forms.Color.White
            };
            // Paths are resolved against whatever BindingContext the returned frame inherits.
            mesTexto.SetBinding(Label.TextProperty, "MesTexto");
            contenedor.Children.Add(mesTexto);

            var diaNumero = new Label
            {
                StyleId = "DiaNumero",
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Xamarin.Forms.Color.White
            };
            diaNumero.SetBinding(Label.TextProperty, "DiaNumero");
            // Adding order sets the stacking order: month, bold title-sized number, then day name.
            contenedor.Children.Add(diaNumero);

            var diaTexto = new Label
            {
                StyleId = "DiaTexto",
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Xamarin.Forms.Color.White
            };
            diaTexto.SetBinding(Label.TextProperty, "DiaTexto");
            contenedor.Children.Add(diaTexto);

            frameDias.Content = contenedor;
            return frameDias;
        }
    }
}
