namespace dratatia.movil
{
    /// <summary>
    /// Mensaje que pide iniciar la tarea de larga duración
    /// </summary>
    public class StartLongRunningTaskMessage
    {
    }
}
