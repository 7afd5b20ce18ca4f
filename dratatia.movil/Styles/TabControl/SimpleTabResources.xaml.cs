using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleTabResources : ResourceDictionary
    {
        public SimpleTabResources()
        {
            // Loads the XAML style; without it the dictionary stays empty.
            InitializeComponent();
        }
    }
}
