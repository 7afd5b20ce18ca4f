/*
 * Code-behind for a page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoCovidPage : ContentPage
    {
        public InfoCovidPage ()
        {
            InitializeComponent ();
        }
    }
}
