/*
 * Code-behind for a Xamarin.Forms page that only loads its compiled XAML layout when constructed.
 */
using Acr.UserDialogs;
using CarouselView.FormsPlugin.Abstractions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Agenda
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgendaPage : ContentPage
    {
        public AgendaPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
