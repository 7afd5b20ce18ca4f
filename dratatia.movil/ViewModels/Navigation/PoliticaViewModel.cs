/*
 * Empty view model that adds no state or behavior to ViewModelBase.
 */
using dratatia.movil.ViewModels.Base;

namespace dratatia.movil.ViewModels.Navigation
{
    public class PoliticaViewModel : ViewModelBase
    {
        public PoliticaViewModel()
        {
        }
    }
}
