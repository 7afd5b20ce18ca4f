namespace dratatia.movil.Validations
{
    /// <summary>
    /// Interfaz de una regla de validación
    /// </summary>
    /// <typeparam name="T">Tipo del valor a validar</typeparam>
    public interface IValidationRule<T>
    {
        /// <summary>
        /// Mensaje que se muestra cuando la regla no se cumple
        /// </summary>
        string ValidationMessage { get; set; }

        /// <summary>
        /// Método que verifica la regla
        /// </summary>
        /// <param name="value">Valor a validar</param>
        /// <returns>Devuelve verdadero si el valor cumple la regla</returns>
        bool Check(T value);
    }
}
