using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Horario
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HorarioPage : ContentPage
    {
        public HorarioPage()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
