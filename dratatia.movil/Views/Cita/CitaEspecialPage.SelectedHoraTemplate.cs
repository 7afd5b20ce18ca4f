/*
 * Builds, in code, the view for a selected hour: a white label bound to HoraFormato inside a
 * rounded, shadowless, centred frame whose background follows a theme resource.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Cita
{
    public partial class CitaEspecialPage : ContentPage
    {
        /// <summary>
        /// Each call creates a new frame and label, so every item gets its own view.
        /// </summary>
        private static View LoadHoraTemplate()
        {
            var horaFormato = new Label
            {
                StyleId = "HoraFormato",
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center
            };
            // The path resolves against the BindingContext the label inherits, so that object must
            // expose HoraFormato.
            horaFormato.SetBinding(Label.TextProperty, "HoraFormato");

            var frameHoraVes = new Frame
            {
                StyleId = "FrameHoraVes",
                Margin = new Thickness(2),
                Padding = new Thickness(15, 5, 15, 5),
                BorderColor = Color.Transparent,
                CornerRadius = 5,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.Center,
                Content = horaFormato
            };
            // A dynamic resource keeps tracking the key, so replacing SecundaryLightColor in the
            // resources recolours frames already shown.
            frameHoraVes.SetDynamicResource(VisualElement.BackgroundColorProperty, "SecundaryLightColor");

            return frameHoraVes;
        }
    }
}
