using System;
using System.Threading.Tasks;

namespace dratatia.movil.ViewModels.Navigation
{
    /// <summary>
    /// Opción del menú lateral
    /// </summary>
    public class MenuItem
    {
        /// <summary>
        /// Texto de la opción
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Glifo del icono de la opción
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Imagen de fondo de la opción
        /// </summary>
        public string BackgroundImage { get; set; }

        /// <summary>
        /// Tipo de la opción
        /// </summary>
        public MenuItemType MenuItemType { get; set; }

        /// <summary>
        /// Tipo del ViewModel al que navega la opción
        /// </summary>
        public Type ViewModelType { get; set; }

        /// <summary>
        /// Indica si la opción está habilitada
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Indica si la opción es nueva
        /// </summary>
        public bool IsNew { get; set; }

        /// <summary>
        /// Acción que se ejecuta al seleccionar la opción
        /// </summary>
        public Func<Task> AfterNavigationAction { get; set; }
    }
}
