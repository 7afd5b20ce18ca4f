namespace dratatia.movil
{
    /// <summary>
    /// Mensaje con el avance de la tarea de larga duración
    /// </summary>
    public class TickedMessage
    {
        /// <summary>
        /// Texto del avance
        /// </summary>
        public string Message { get; set; }
    }
}
