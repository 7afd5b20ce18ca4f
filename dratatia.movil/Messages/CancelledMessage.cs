namespace dratatia.movil
{
    /// <summary>
    /// Mensaje que avisa que la tarea de larga duración se canceló
    /// </summary>
    public class CancelledMessage
    {
    }
}
