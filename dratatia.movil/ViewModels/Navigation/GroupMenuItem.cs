using System.Collections.Generic;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels.Navigation
{
    /// <summary>
    /// Categoría del menú lateral con sus opciones
    /// </summary>
    public class GroupMenuItem
    {
        /// <summary>
        /// Identificador de la categoría
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Nombre de la categoría
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Color de la categoría
        /// </summary>
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Opciones de la categoría
        /// </summary>
        public List<MenuItem> ItemsList { get; set; }
    }
}
