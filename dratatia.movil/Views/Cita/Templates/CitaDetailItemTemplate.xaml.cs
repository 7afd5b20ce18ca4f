/*
 * Code-behind for a reusable content view whose layout comes from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Cita.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CitaDetailItemTemplate : ContentView
    {
        public CitaDetailItemTemplate()
        {
            // Builds the controls declared in the paired XAML; without this call the view stays
            // empty.
            InitializeComponent ();
        }
    }
}
