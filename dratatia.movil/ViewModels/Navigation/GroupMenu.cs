using System.Collections.ObjectModel;

namespace dratatia.movil.ViewModels.Navigation
{
    /// <summary>
    /// Grupo de opciones del menú lateral para una lista agrupada; Title es su encabezado
    /// </summary>
    public class GroupMenu : ObservableCollection<MenuItem>
    {
        /// <summary>
        /// Encabezado del grupo
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="title">Encabezado del grupo</param>
        public GroupMenu(string title)
        {
            Title = title;
        }
    }
}
