using dratatia.movil.ViewModels.Base;
using System.Collections.ObjectModel;

namespace dratatia.movil.ViewModels.Navigation
{
    /// <summary>
    /// Clase NavigationViewModel, lista de tarjetas de navegación; seleccionar una navega a su
    /// ViewModel
    /// </summary>
    public class NavigationViewModel : ViewModelBase
    {
        private ObservableCollection<MenuItem> _items;
        private MenuItem _selectedItem;

        /// <summary>
        /// Tarjetas de navegación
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
        /// Tarjeta seleccionada; al seleccionarla se navega a su ViewModel
        /// </summary>
        public MenuItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
                if (value != null && value.IsEnabled && value.ViewModelType != null)
                {
                    navigationService.NavigateToAsync(value.ViewModelType, value);
                }
            }
        }

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public NavigationViewModel()
        {
            Items = new ObservableCollection<MenuItem>();
        }
    }
}
