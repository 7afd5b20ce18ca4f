using System.Threading.Tasks;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels.Base
{
    /// <summary>
    /// Interfaz de los ViewModels que atienden la aparición de su vista
    /// </summary>
    public interface IHandleViewAppearing
    {
        /// <summary>
        /// Método que se ejecuta cuando la vista aparece
        /// </summary>
        /// <param name="view">Vista que aparece</param>
        /// <returns>Devuelve una operación de Task</returns>
        Task OnViewAppearingAsync(VisualElement view);
    }
}
