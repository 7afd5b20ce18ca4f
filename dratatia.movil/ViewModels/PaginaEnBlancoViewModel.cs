/*
 * Empty view model that adds nothing to the shared ViewModelBase behaviour.
 */
using dratatia.movil.ViewModels.Base;

namespace dratatia.movil.ViewModels
{
    public class PaginaEnBlancoViewModel : ViewModelBase
    {
        public PaginaEnBlancoViewModel()
        {
        }
    }
}
