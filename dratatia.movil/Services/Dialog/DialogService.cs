using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace dratatia.movil.Services.Dialog
{
    /// <summary>
    /// Clase DialogService, muestra los diálogos sobre la página visible de la aplicación
    /// </summary>
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Texto del botón que cierra la lista de opciones sin seleccionar
        /// </summary>
        private const string TextoCancelar = "Cancelar";

        /// <summary>
        /// Método para mostrar un mensaje de alerta
        /// </summary>
        /// <param name="message">Mensaje a mostrar</param>
        /// <param name="title">Título del mensaje</param>
        /// <param name="buttonLabel">Texto del botón</param>
        /// <returns>Devuelve una operación de Task</returns>
        public Task ShowAlertAsync(string message, string title, string buttonLabel)
        {
            return Device.InvokeOnMainThreadAsync(() => PaginaActual().DisplayAlert(title, message, buttonLabel));
        }

        /// <summary>
        /// Método para mostrar un mensaje de confirmación
        /// </summary>
        /// <param name="message">Mensaje a mostrar</param>
        /// <param name="title">Título del mensaje</param>
        /// <param name="acceptLabel">Texto del botón de aceptación</param>
        /// <param name="cancelLabel">Texto del botón de cancelación</param>
        /// <returns>Devuelve verdadero si el usuario acepta</returns>
        public Task<bool> ShowConfirmAsync(string message, string title, string acceptLabel, string cancelLabel)
        {
            return Device.InvokeOnMainThreadAsync(() => PaginaActual().DisplayAlert(title, message, acceptLabel, cancelLabel));
        }

        /// <summary>
        /// Método para seleccionar una opción de una lista
        /// </summary>
        /// <param name="message">Mensaje a mostrar</param>
        /// <param name="title">Título de la lista</param>
        /// <param name="options">Opciones a mostrar</param>
        /// <returns>Devuelve la opción seleccionada, o null si el usuario cancela</returns>
        public async Task<string> SelectActionAsync(string message, string title, List<string> options)
        {
            string titulo = string.IsNullOrEmpty(message) ? title : title + "\n" + message;
            string seleccion = await Device.InvokeOnMainThreadAsync(
                () => PaginaActual().DisplayActionSheet(titulo, TextoCancelar, null, options.ToArray()));

            // Cancelar no es una opción de la lista: se devuelve null.
            return options.Contains(seleccion) ? seleccion : null;
        }

        /// <summary>
        /// Método que obtiene la página visible: la última modal si existe, si no la página
        /// actual de la navegación (dentro del Detail de un MasterDetailPage)
        /// </summary>
        /// <returns>Devuelve la página visible</returns>
        private static Page PaginaActual()
        {
            Page pagina = Application.Current.MainPage;
            if (pagina.Navigation.ModalStack.Count > 0)
            {
                return pagina.Navigation.ModalStack.Last();
            }
            if (pagina is MasterDetailPage masterDetail)
            {
                pagina = masterDetail.Detail;
            }
            if (pagina is NavigationPage navegacion)
            {
                pagina = navegacion.CurrentPage;
            }
            return pagina;
        }
    }
}
