/*
 * A reusable content view whose layout is defined entirely in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisponibilidadListItemTemplate : ContentView
    {
        public DisponibilidadListItemTemplate()
        {
            // Builds the XAML-defined children; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
