using System.Text.RegularExpressions;

namespace dratatia.movil.Behaviors
{
    /// <summary>
    /// Comportamiento que valida que el texto de un Entry sea un correo electrónico: usuario,
    /// arroba, dominio y extensión
    /// </summary>
    public class EmailValidatorBehavior : RegexValidatorBehavior
    {
        public EmailValidatorBehavior() : base(new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
        {
        }
    }
}
