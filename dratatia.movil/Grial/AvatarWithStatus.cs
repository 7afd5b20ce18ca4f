/*
 * Shows an avatar image above a status label, stacked with no spacing. Each bindable property's
 * change callback writes the new value straight into its child control, so the children follow
 * bindings without reading the properties back.
 */
using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Avatar con el texto de su estado debajo
    /// </summary>
    public class AvatarWithStatus : ContentView
    {
        /// <summary>
        /// The callback runs only when the value changes, so an avatar that is never given a Source
        /// keeps the Image's own empty source.
        /// </summary>
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(AvatarWithStatus), null,
            propertyChanged: (bindable, oldValue, newValue) => ((AvatarWithStatus)bindable).imagen.Source = (ImageSource)newValue);

        /// <summary>
        /// Any object is accepted as the status: its ToString text is shown, and null clears the
        /// label.
        /// </summary>
        public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status), typeof(object), typeof(AvatarWithStatus), null,
            propertyChanged: (bindable, oldValue, newValue) => ((AvatarWithStatus)bindable).estado.Text = newValue?.ToString());

        /// <summary>
        /// Imagen del avatar
        /// </summary>
        private readonly Image imagen = new Image();

        /// <summary>
        /// Etiqueta del estado
        /// </summary>
        private readonly Label estado = new Label();

        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }

        public object Status { get => GetValue(StatusProperty); set => SetValue(StatusProperty, value); }

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public AvatarWithStatus()
        {
            Content = new StackLayout { Spacing = 0, Children = { imagen, estado } };
        }
    }
}
