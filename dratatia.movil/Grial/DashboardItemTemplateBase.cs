/*
 * Base view for dashboard tiles. It holds four bindable display options: text color, and flags for
 * a background color, a background image and a colored circle behind the icon. The constructor
 * attaches a tap recognizer whose command calls OnTapped. OnTapped does nothing here, so
 * subclasses override it to react to a tap. This class only stores the flags and never reads them.
 */
using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Base de los mosaicos del tablero: color del texto, opciones de fondo y el toque
    /// </summary>
    public class DashboardItemTemplateBase : ContentView
    {
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(DashboardItemTemplateBase), Color.Default);

        /// <summary>
        /// This is the only flag that defaults to true, so tiles ask for a background color unless
        /// it is turned off.
        /// </summary>
        public static readonly BindableProperty ShowBackgroundColorProperty = BindableProperty.Create(nameof(ShowBackgroundColor), typeof(bool), typeof(DashboardItemTemplateBase), true);

        public static readonly BindableProperty ShowBackgroundImageProperty = BindableProperty.Create(nameof(ShowBackgroundImage), typeof(bool), typeof(DashboardItemTemplateBase), false);

        /// <summary>
        /// The lowercase "i" is part of the registered name, so bindings and styles must spell it
        /// exactly this way.
        /// </summary>
        public static readonly BindableProperty ShowiconColoredCircleBackgroundProperty = BindableProperty.Create(nameof(ShowiconColoredCircleBackground), typeof(bool), typeof(DashboardItemTemplateBase), false);

        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }

        public bool ShowBackgroundColor { get => (bool)GetValue(ShowBackgroundColorProperty); set => SetValue(ShowBackgroundColorProperty, value); }

        public bool ShowBackgroundImage { get => (bool)GetValue(ShowBackgroundImageProperty); set => SetValue(ShowBackgroundImageProperty, value); }

        public bool ShowiconColoredCircleBackground { get => (bool)GetValue(ShowiconColoredCircleBackgroundProperty); set => SetValue(ShowiconColoredCircleBackgroundProperty, value); }

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public DashboardItemTemplateBase()
        {
            // The command wraps a parameterless action, so any CommandParameter is dropped.
            // Because OnTapped is virtual, a subclass override runs on each tap.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
        }

        /// <summary>
        /// Método que se ejecuta al tocar el mosaico
        /// </summary>
        protected virtual void OnTapped()
        {
        }
    }
}
