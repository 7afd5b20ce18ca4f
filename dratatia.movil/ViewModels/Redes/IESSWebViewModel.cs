using dratatia.movil.ViewModels.Base;

namespace dratatia.movil.ViewModels.Redes
{
    /// <summary>
    /// Clase IESSWebViewModel, página web de agendamiento del IESS; la página no enlaza datos
    /// </summary>
    public class IESSWebViewModel : ViewModelBase
    {
        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public IESSWebViewModel()
        {
        }
    }
}
