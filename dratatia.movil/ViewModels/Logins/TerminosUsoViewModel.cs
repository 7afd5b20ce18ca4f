/*
 * Empty view model; all of its behavior comes from ViewModelBase.
 */
using dratatia.movil.ViewModels.Base;
namespace dratatia.movil.ViewModels.Logins
{
    public class TerminosUsoViewModel : ViewModelBase
    {
        public TerminosUsoViewModel()
        {
        }
    }
}
