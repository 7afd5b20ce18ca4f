namespace dratatia.movil
{
    /// <summary>
    /// Mensaje para iniciar la tarea en segundo plano (TabHomeUserPage, botón Aceptar)
    /// </summary>
    public class StartLongRunningTaskMessage
    {
    }

    /// <summary>
    /// Mensaje para detener la tarea en segundo plano (TabHomeUserPage, botón Detener)
    /// </summary>
    public class StopLongRunningTaskMessage
    {
    }

    /// <summary>
    /// Mensaje de cada avance de la tarea en segundo plano; su texto se muestra en la etiqueta ticket
    /// </summary>
    public class TickedMessage
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// Mensaje de la tarea en segundo plano cancelada
    /// </summary>
    public class CancelledMessage
    {
    }
}
