using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace dratatia.movil.Validations
{
    /// <summary>
    /// Valor enlazable con sus reglas de validación y los errores de la última validación
    /// </summary>
    /// <typeparam name="T">Tipo del valor</typeparam>
    public class ValidatableObject<T> : BindableObject
    {
        /// <summary>
        /// Variable que almacena el valor
        /// </summary>
        private T _value;

        /// <summary>
        /// Variable que almacena los errores
        /// </summary>
        private List<string> _errors;

        /// <summary>
        /// Variable que indica si el valor es válido
        /// </summary>
        private bool _isValid;

        /// <summary>
        /// Reglas que debe cumplir el valor
        /// </summary>
        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        /// <summary>
        /// Getter y Setter del valor
        /// </summary>
        public T Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// Mensajes de las reglas que no se cumplieron en la última validación
        /// </summary>
        public List<string> Errors
        {
            get => _errors;
            set
            {
                _errors = value;
                OnPropertyChanged(nameof(Errors));
            }
        }

        /// <summary>
        /// Indica si el valor cumplió todas las reglas en la última validación
        /// </summary>
        public bool IsValid
        {
            get => _isValid;
            set
            {
                _isValid = value;
                OnPropertyChanged(nameof(IsValid));
            }
        }

        /// <summary>
        /// Constructor de la clase; el valor es válido hasta que se valide
        /// </summary>
        public ValidatableObject()
        {
            _isValid = true;
            _errors = new List<string>();
        }

        /// <summary>
        /// Método que valida el valor con todas las reglas
        /// </summary>
        /// <returns>Devuelve verdadero si el valor cumple todas las reglas</returns>
        public bool Validate()
        {
            Errors = Validations.Where(v => !v.Check(Value)).Select(v => v.ValidationMessage).ToList();
            IsValid = !Errors.Any();

            return IsValid;
        }
    }
}
