/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Horario
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HorarioNoAtencionPage : ContentPage
    {
        public HorarioNoAtencionPage()
        {
            // Loads the XAML-defined layout into this page.
            InitializeComponent();
        }
    }
}
