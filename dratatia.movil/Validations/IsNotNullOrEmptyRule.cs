namespace dratatia.movil.Validations
{
    /// <summary>
    /// Regla que exige un valor no nulo y, si es texto, no vacío ni de solo espacios
    /// </summary>
    /// <typeparam name="T">Tipo del valor a validar</typeparam>
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        /// <summary>
        /// Mensaje que se muestra cuando la regla no se cumple
        /// </summary>
        public string ValidationMessage { get; set; }

        /// <summary>
        /// Método que verifica la regla
        /// </summary>
        /// <param name="value">Valor a validar</param>
        /// <returns>Devuelve verdadero si el valor no es nulo ni vacío</returns>
        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            string texto = value as string;
            return texto == null || !string.IsNullOrWhiteSpace(texto);
        }
    }
}
