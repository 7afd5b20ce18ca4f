using CarouselView.FormsPlugin.Abstractions;
using Microcharts;
using dratatia.movil.Dependencies;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Cita
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CitaPage : ContentPage
    {
        public CitaPage()
        {
            // Must run before any other work here; it builds the page from the compiled XAML.
            InitializeComponent();
            
        }
    }
}
