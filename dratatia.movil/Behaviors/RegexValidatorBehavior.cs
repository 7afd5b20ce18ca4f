using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace dratatia.movil.Behaviors
{
    /// <summary>
    /// Comportamiento que valida el texto de un Entry con una expresión regular
    /// </summary>
    public abstract class RegexValidatorBehavior : Behavior<Entry>
    {
        /// <summary>
        /// Expresión que debe cumplir el texto
        /// </summary>
        private readonly Regex _expresion;

        static readonly BindablePropertyKey IsValidPropertyKey = BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(RegexValidatorBehavior), false);

        public static readonly BindableProperty IsValidProperty = IsValidPropertyKey.BindableProperty;

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="expresion">Expresión que debe cumplir el texto</param>
        protected RegexValidatorBehavior(Regex expresion)
        {
            _expresion = expresion;
        }

        /// <summary>
        /// Indica si el texto actual cumple la expresión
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
            IsValid = _expresion.IsMatch(bindable.Text ?? string.Empty);
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= HandleTextChanged;
            base.OnDetachingFrom(bindable);
        }

        void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
            IsValid = _expresion.IsMatch(e.NewTextValue ?? string.Empty);
        }
    }
}
