using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Indicador con un texto corto, por ejemplo un contador; con AutoHide se oculta si el texto
    /// está vacío o es 0
    /// </summary>
    public class Badge : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Badge), null,
            propertyChanged: (bindable, oldValue, newValue) => ((Badge)bindable).Actualizar());

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Badge), Color.Default,
            propertyChanged: (bindable, oldValue, newValue) => ((Badge)bindable).etiqueta.TextColor = (Color)newValue);

        public static readonly BindableProperty AutoHideProperty = BindableProperty.Create(nameof(AutoHide), typeof(bool), typeof(Badge), false,
            propertyChanged: (bindable, oldValue, newValue) => ((Badge)bindable).Actualizar());

        /// <summary>
        /// Etiqueta que muestra el texto
        /// </summary>
        private readonly Label etiqueta = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };

        /// <summary>
        /// Texto del indicador
        /// </summary>
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// Color del texto
        /// </summary>
        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        /// <summary>
        /// Indica si se oculta cuando no hay texto o es 0
        /// </summary>
        public bool AutoHide
        {
            get => (bool)GetValue(AutoHideProperty);
            set => SetValue(AutoHideProperty, value);
        }

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public Badge()
        {
            Content = etiqueta;
        }

        /// <summary>
        /// Método que muestra el texto y aplica AutoHide
        /// </summary>
        private void Actualizar()
        {
            etiqueta.Text = Text;
            IsVisible = !AutoHide || (!string.IsNullOrEmpty(Text) && Text != "0");
        }
    }
}
