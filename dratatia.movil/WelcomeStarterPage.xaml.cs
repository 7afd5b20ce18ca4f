/*
 * A Xamarin.Forms content page whose layout is defined in its XAML markup.
 */
using Xamarin.Forms;

namespace dratatia.movil
{
    public partial class WelcomeStarterPage : ContentPage
    {
        public WelcomeStarterPage()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
