using dratatia.movil.ViewModels.Base;
namespace dratatia.movil.ViewModels.Covid
{
    /// <summary>
    /// View model with no state or behaviour beyond ViewModelBase.
    /// </summary>
    public class CovidMapaUsuarioViewModel : ViewModelBase
    {
        public CovidMapaUsuarioViewModel()
        {
        }
    }
}
