using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Cita
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CitaPage : ContentPage
    {
        public CitaPage()
        {
            // Builds the XAML tree; named elements like CalendarPicker stay null until then.
            InitializeComponent();
        }
    }
}
