/*
 * Code-behind for a content page whose constructor only builds its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnBlancoPage : ContentPage
    {
        public EnBlancoPage()
        {
            InitializeComponent();
        }
    }
}
