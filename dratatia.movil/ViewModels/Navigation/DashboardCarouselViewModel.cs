using dratatia.movil.ViewModels.Base;
using System.Collections.ObjectModel;

namespace dratatia.movil.ViewModels.Navigation
{
    /// <summary>
    /// Clase DashboardCarouselViewModel, elementos del tablero en carrusel
    /// </summary>
    public class DashboardCarouselViewModel : ViewModelBase
    {
        private ObservableCollection<MenuItem> _items;

        /// <summary>
        /// Elementos del tablero
        /// </summary>
        public ObservableCollection<MenuItem> Items
        {
            get => _items;
            set
            {
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public DashboardCarouselViewModel()
        {
            Items = new ObservableCollection<MenuItem>();
        }
    }
}
