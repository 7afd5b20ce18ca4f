/*
 * Code-behind for a Xamarin.Forms page whose layout is compiled from its XAML at build time.
 */
namespace dratatia.movil
{
    using UXDivers.Grial;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationCardsListPage : ContentPage
    {
        public NavigationCardsListPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
