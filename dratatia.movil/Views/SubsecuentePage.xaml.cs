/*
 * Xamarin.Forms page whose layout is declared in compiled XAML; the code-behind only builds that
 * layout.
 */
using dratatia.movil.Helpers;
using dratatia.movil.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubsecuentePage : ContentPage
    {
        public SubsecuentePage()
        {
            // Creates the XAML-declared controls; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
