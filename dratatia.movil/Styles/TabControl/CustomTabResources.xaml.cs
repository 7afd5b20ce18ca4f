/*
 * Code-behind that gives a XAML resource dictionary a construction point.
 */
using Xamarin.Forms;

namespace dratatia.movil
{
    public partial class CustomTabResources : ResourceDictionary
    {
        public CustomTabResources()
        {
            // Loads the resources declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
