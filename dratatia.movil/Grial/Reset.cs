using System.Threading.Tasks;
using Xamarin.Forms;
using Xamanimation;

namespace dratatia.movil
{
    /// <summary>
    /// Animación que devuelve al instante un elemento a su estado inicial: opacidad, rotación y
    /// escala; los valores no asignados no se cambian
    /// </summary>
    public class Reset : AnimationBase
    {
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(Reset), double.NaN);

        public static readonly BindableProperty RotationProperty = BindableProperty.Create(nameof(Rotation), typeof(double), typeof(Reset), double.NaN);

        public static readonly BindableProperty ScaleProperty = BindableProperty.Create(nameof(Scale), typeof(double), typeof(Reset), double.NaN);

        /// <summary>
        /// Opacidad inicial
        /// </summary>
        public double Opacity
        {
            get => (double)GetValue(OpacityProperty);
            set => SetValue(OpacityProperty, value);
        }

        /// <summary>
        /// Rotación inicial
        /// </summary>
        public double Rotation
        {
            get => (double)GetValue(RotationProperty);
            set => SetValue(RotationProperty, value);
        }

        /// <summary>
        /// Escala inicial
        /// </summary>
        public double Scale
        {
            get => (double)GetValue(ScaleProperty);
            set => SetValue(ScaleProperty, value);
        }

        /// <summary>
        /// Método que aplica los valores al elemento
        /// </summary>
        /// <returns>Devuelve una operación de Task completada</returns>
        protected override Task BeginAnimation()
        {
            if (Target != null)
            {
                if (!double.IsNaN(Opacity)) Target.Opacity = Opacity;
                if (!double.IsNaN(Rotation)) Target.Rotation = Rotation;
                if (!double.IsNaN(Scale)) Target.Scale = Scale;
            }
            return Task.FromResult(true);
        }
    }
}
