namespace dratatia.movil
{
    /// <summary>
    /// Mensaje que pide detener la tarea de larga duración
    /// </summary>
    public class StopLongRunningTaskMessage
    {
    }
}
