using dratatia.movil.ViewModels.Base;
using System;
using System.Threading.Tasks;

namespace dratatia.movil.Services.Navigation
{
    /// <summary>
    /// Interfaz del servicio de navegación entre ViewModels
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// Método que muestra la primera página: el login si no hay sesión, si no la principal
        /// </summary>
        /// <returns>Devuelve una operación de Task</returns>
        Task InitializeAsync();

        /// <summary>
        /// Método para navegar a la página del ViewModel indicado
        /// </summary>
        /// <typeparam name="TViewModel">Tipo del ViewModel destino</typeparam>
        /// <returns>Devuelve una operación de Task</returns>
        Task NavigateToAsync<TViewModel>() where TViewModel : ViewModelBase;

        /// <summary>
        /// Método para navegar a la página del ViewModel indicado con un parámetro
        /// </summary>
        /// <typeparam name="TViewModel">Tipo del ViewModel destino</typeparam>
        /// <param name="parameter">Objeto que recibe el InitializeAsync del ViewModel</param>
        /// <returns>Devuelve una operación de Task</returns>
        Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : ViewModelBase;

        /// <summary>
        /// Método para navegar a la página de un tipo de ViewModel con un parámetro
        /// </summary>
        /// <param name="viewModelType">Tipo del ViewModel destino</param>
        /// <param name="parameter">Objeto que recibe el InitializeAsync del ViewModel</param>
        /// <returns>Devuelve una operación de Task</returns>
        Task NavigateToAsync(Type viewModelType, object parameter);

        /// <summary>
        /// Método para regresar a la página anterior
        /// </summary>
        /// <returns>Devuelve una operación de Task</returns>
        Task NavigateBackAsync();
    }
}
