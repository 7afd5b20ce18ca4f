namespace dratatia.movil.Models
{
    /// <summary>
    /// Enumeraciones que se envían como texto a los servicios.
    /// </summary>
    public static class Enumerations
    {
        /// <summary>
        /// Tipos de notificación por correo; el nombre es el valor que se envía.
        /// </summary>
        public enum TipoNotificacion
        {
            bienvenida,
            recuperacion
        }
    }
}
