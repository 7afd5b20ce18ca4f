namespace dratatia.movil.Models
{
    /// <summary>
    /// Resultado de la validación de afiliación al IESS; la aplicación no lee sus datos.
    /// </summary>
    public class ValidacionIESSResponse
    {
        public ValidacionIESSResponse()
        {
        }
    }
}
