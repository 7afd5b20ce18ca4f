/*
 * Code-behind for another XAML-defined content view, compiled at build time like its sibling.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Cita.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SemanaAgendaItemTemplate : ContentView
    {
        public SemanaAgendaItemTemplate()
        {
            // Loads the XAML layout, so bindings and child controls exist once construction
            // finishes.
            InitializeComponent ();
        }
    }
}
