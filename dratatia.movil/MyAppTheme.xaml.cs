/*
 * Pairs a compiled XAML resource dictionary with code that loads its markup at construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAppTheme : ResourceDictionary
    {
        public MyAppTheme()
        {
            // Without this call the dictionary holds none of the resources declared in its markup.
            InitializeComponent();
        }
    }
}
