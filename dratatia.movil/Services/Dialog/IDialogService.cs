using System.Collections.Generic;
using System.Threading.Tasks;

namespace dratatia.movil.Services.Dialog
{
    /// <summary>
    /// Interfaz del servicio de diálogos
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Método para mostrar un mensaje de alerta
        /// </summary>
        /// <param name="message">Mensaje a mostrar</param>
        /// <param name="title">Título del mensaje</param>
        /// <param name="buttonLabel">Texto del botón</param>
        /// <returns>Devuelve una operación de Task que termina cuando el usuario cierra la alerta</returns>
        Task ShowAlertAsync(string message, string title, string buttonLabel);

        /// <summary>
        /// Método para mostrar un mensaje de confirmación
        /// </summary>
        /// <param name="message">Mensaje a mostrar</param>
        /// <param name="title">Título del mensaje</param>
        /// <param name="acceptLabel">Texto del botón de aceptación</param>
        /// <param name="cancelLabel">Texto del botón de cancelación</param>
        /// <returns>Devuelve verdadero si el usuario acepta</returns>
        Task<bool> ShowConfirmAsync(string message, string title, string acceptLabel, string cancelLabel);

        /// <summary>
        /// Método para seleccionar una opción de una lista
        /// </summary>
        /// <param name="message">Mensaje a mostrar</param>
        /// <param name="title">Título de la lista</param>
        /// <param name="options">Opciones a mostrar</param>
        /// <returns>Devuelve la opción seleccionada, o null si el usuario cancela</returns>
        Task<string> SelectActionAsync(string message, string title, List<string> options);
    }
}
