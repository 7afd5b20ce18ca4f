using System.Text.RegularExpressions;

namespace dratatia.movil.Behaviors
{
    /// <summary>
    /// Comportamiento que valida que el texto de un Entry sea un celular: 10 dígitos que empiezan
    /// por 09, como exige el registro de usuario
    /// </summary>
    public class PhoneNumberValidatorBehavior : RegexValidatorBehavior
    {
        public PhoneNumberValidatorBehavior() : base(new Regex(@"^09\d{8}$"))
        {
        }
    }
}
