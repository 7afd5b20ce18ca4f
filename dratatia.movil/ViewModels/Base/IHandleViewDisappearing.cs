using System.Threading.Tasks;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels.Base
{
    /// <summary>
    /// Interfaz de los ViewModels que atienden la desaparición de su vista
    /// </summary>
    public interface IHandleViewDisappearing
    {
        /// <summary>
        /// Método que se ejecuta cuando la vista desaparece
        /// </summary>
        /// <param name="view">Vista que desaparece</param>
        /// <returns>Devuelve una operación de Task</returns>
        Task OnViewDisappearingAsync(VisualElement view);
    }
}
