/*
 * Code-behind for a ResourceDictionary whose markup is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DarkTheme : Xamarin.Forms.ResourceDictionary
    {
        public DarkTheme()
        {
            // Fills the dictionary with the resources declared in its XAML.
            InitializeComponent();
        }
    }
}
