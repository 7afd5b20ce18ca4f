using dratatia.movil.ViewModels.Base;
namespace dratatia.movil.ViewModels.Covid
{
    /// <summary>
    /// View model of the isolation-location page; the page itself does the map work.
    /// </summary>
    public class CovidMapaUsuarioViewModel : ViewModelBase
    {
        private bool _mapaIsVisible;

        /// <summary>
        /// Indica si se muestra el mapa
        /// </summary>
        public bool MapaIsVisible
        {
            get => _mapaIsVisible;
            set
            {
                _mapaIsVisible = value;
                OnPropertyChanged(nameof(MapaIsVisible));
            }
        }

        public CovidMapaUsuarioViewModel()
        {
            MapaIsVisible = true;
        }
    }
}
