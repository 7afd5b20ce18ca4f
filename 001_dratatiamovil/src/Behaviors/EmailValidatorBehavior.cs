using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace dratatia.movil.Behaviors
{
    /// <summary>
    /// Comportamiento que valida que el texto de un Entry sea un correo electrónico
    /// </summary>
    public class EmailValidatorBehavior : Behavior<Entry>
    {
        /// <summary>
        /// Expresión de un correo: usuario, arroba, dominio y extensión
        /// </summary>
        private static readonly Regex Correo = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        static readonly BindablePropertyKey IsValidPropertyKey = BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(EmailValidatorBehavior), false);

        public static readonly BindableProperty IsValidProperty = IsValidPropertyKey.BindableProperty;

        /// <summary>
        /// Indica si el texto actual es un correo válido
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
            IsValid = Correo.IsMatch(bindable.Text ?? string.Empty);
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= HandleTextChanged;
            base.OnDetachingFrom(bindable);
        }

        void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
            IsValid = Correo.IsMatch(e.NewTextValue ?? string.Empty);
        }
    }
}
