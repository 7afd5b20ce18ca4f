/*
 * Xamarin.Forms page whose content comes entirely from its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CitasVigentesUserPage : ContentPage
    {
        public CitasVigentesUserPage()
        {
            // Builds the XAML layout; named controls exist only after this call.
            InitializeComponent();
        }
    }
}
