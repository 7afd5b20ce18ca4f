/*
 * Code-behind for a resource dictionary whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AndroidTabResources : ResourceDictionary
    {
        public AndroidTabResources()
        {
            // Loads the resources declared in the matching XAML into this dictionary.
            InitializeComponent();
        }
    }
}
