using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace dratatia.movil.Behaviors
{
    /// <summary>
    /// Comportamiento que valida que el texto de un Entry sea un celular: 10 dígitos que empiezan
    /// por 09, como exige el registro de usuario
    /// </summary>
    public class PhoneNumberValidatorBehavior : Behavior<Entry>
    {
        /// <summary>
        /// Expresión del celular
        /// </summary>
        private static readonly Regex Celular = new Regex(@"^09\d{8}$");

        static readonly BindablePropertyKey IsValidPropertyKey = BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(PhoneNumberValidatorBehavior), false);

        public static readonly BindableProperty IsValidProperty = IsValidPropertyKey.BindableProperty;

        /// <summary>
        /// Indica si el texto actual es un celular válido
        /// </summary>
        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            private set => SetValue(IsValidPropertyKey, value);
        }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += HandleTextChanged;
            IsValid = Celular.IsMatch(bindable.Text ?? string.Empty);
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= HandleTextChanged;
            base.OnDetachingFrom(bindable);
        }

        void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
            IsValid = Celular.IsMatch(e.NewTextValue ?? string.Empty);
        }
    }
}
