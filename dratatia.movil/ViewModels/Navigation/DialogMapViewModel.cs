/*
 * Holds one bindable location string, Ubicacion, which raises a change notification on each set;
 * the empty constructor leaves it null until a caller assigns it.
 */
using dratatia.movil.ViewModels.Base;

namespace dratatia.movil.ViewModels.Navigation
{
    public class DialogMapViewModel : ViewModelBase
    {
        private string _ubicacion;

        public string Ubicacion
        {
            get { return _ubicacion; }
            set
            {
                _ubicacion = value;
                OnPropertyChanged(nameof(Ubicacion));
            }
        }

        public DialogMapViewModel()
        {
            
        }
    }
}
