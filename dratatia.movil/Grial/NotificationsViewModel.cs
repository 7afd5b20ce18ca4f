using System.Collections.ObjectModel;

namespace dratatia.movil
{
    /// <summary>
    /// Modelo de la página de notificaciones (NotificationsPage): la lista de notificaciones
    /// recibidas, cada una con Title, Description y Type.
    /// </summary>
    public class NotificationsViewModel
    {
        /// <summary>
        /// Notificaciones que muestra la lista
        /// </summary>
        public ObservableCollection<object> Notifications { get; } = new ObservableCollection<object>();
    }
}
