/*
 * Code-behind for a XAML page whose markup is compiled at build time.
 */
using Microcharts;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CovidPage : ContentPage
    {
        public CovidPage()
        {
            // Builds the XAML-defined controls; they are null before this runs.
            InitializeComponent();
        }
    }
}
