using dratatia.movil.Helpers;
using dratatia.movil.ViewModels.Base;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace dratatia.movil.ViewModels.Navigation
{
    /// <summary>
    /// Clase base de los inicios del paciente y del médico: las opciones del menú principal y la
    /// navegación a la opción seleccionada
    /// </summary>
    public abstract class InicioViewModelBase : ViewModelBase
    {
        private ObservableCollection<MenuItem> _items;

        /// <summary>
        /// Opciones del menú principal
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
        /// Navega a la opción seleccionada del menú
        /// </summary>
        public ICommand MenuSelectedCommand => new AsyncCommand(SeleccionarMenuAsync);

        /// <summary>
        /// Método que crea una opción del menú
        /// </summary>
        /// <param name="titulo">Título de la opción</param>
        /// <param name="viewModel">Tipo del ViewModel al que navega</param>
        /// <returns>Devuelve la opción del menú</returns>
        protected static MenuItem CrearItem(string titulo, Type viewModel)
        {
            return new MenuItem
            {
                Title = titulo,
                MenuItemType = MenuItemType.General,
                ViewModelType = viewModel,
                IsEnabled = true,
                IsNew = false
            };
        }

        /// <summary>
        /// Método que navega al ViewModel de la opción seleccionada
        /// </summary>
        /// <param name="item">Opción seleccionada (MenuItem)</param>
        /// <returns>Devuelve una operación de Task</returns>
        private async Task SeleccionarMenuAsync(object item)
        {
            try
            {
                if (item is MenuItem menuItem && menuItem.IsEnabled && menuItem.ViewModelType != null)
                {
                    await navigationService.NavigateToAsync(menuItem.ViewModelType, menuItem);
                }
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync(AppSettings.MensajeErrorGenerico, "Error", "Aceptar");
            }
        }
    }
}
