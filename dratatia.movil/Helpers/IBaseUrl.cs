namespace dratatia.movil.Helpers
{
    /// <summary>
    /// Interfaz del servicio que obtiene la dirección base de los archivos de la aplicación
    /// </summary>
    public interface IBaseUrl
    {
        /// <summary>
        /// Método que obtiene la dirección base
        /// </summary>
        /// <returns>Devuelve la dirección base, terminada en /</returns>
        string Get();
    }
}
