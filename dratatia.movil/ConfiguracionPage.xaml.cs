/*
 * Code-behind for a Xamarin.Forms page whose controls are all defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using UXDivers.Grial;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfiguracionPage : ContentPage
    {
        public ConfiguracionPage ()
        {
            // Builds the XAML-declared controls; named elements are null until this runs.
            InitializeComponent ();
        }
    }
}
