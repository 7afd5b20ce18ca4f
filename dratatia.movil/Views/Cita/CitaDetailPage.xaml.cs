/*
 * Code-behind for a Xamarin.Forms page whose whole layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Cita
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CitaDetailPage : ContentPage
    {
        public CitaDetailPage()
        {
            // Builds that layout; the page's named elements exist only after this call.
            InitializeComponent();
        }
    }
}
