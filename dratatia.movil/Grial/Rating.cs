using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Calificación mostrada como estrellas llenas y vacías
    /// </summary>
    public class Rating : Label
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(Rating), 0d,
            propertyChanged: (bindable, oldValue, newValue) => ((Rating)bindable).Actualizar());

        public static readonly BindableProperty MaxProperty = BindableProperty.Create(nameof(Max), typeof(int), typeof(Rating), 5,
            propertyChanged: (bindable, oldValue, newValue) => ((Rating)bindable).Actualizar());

        /// <summary>
        /// Calificación
        /// </summary>
        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Calificación máxima
        /// </summary>
        public int Max
        {
            get => (int)GetValue(MaxProperty);
            set => SetValue(MaxProperty, value);
        }

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public Rating()
        {
            Actualizar();
        }

        /// <summary>
        /// Método que dibuja las estrellas
        /// </summary>
        private void Actualizar()
        {
            int llenas = (int)System.Math.Round(System.Math.Max(0, System.Math.Min(Value, Max)));
            Text = new string('★', llenas) + new string('☆', Max - llenas);
        }
    }
}
