/*
 * Xamarin.Forms page with no behaviour of its own; its content comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminosUsoPage : ContentPage
    {
        public TerminosUsoPage()
        {
            // Builds the XAML-defined content into this page.
            InitializeComponent();
        }
    }
}
