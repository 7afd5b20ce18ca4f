/*
 * A resource dictionary whose entries come from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using UXDivers.Grial;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlackboardTheme : ResourceDictionary
    {
        public BlackboardTheme()
        {
            // Loads the XAML entries; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
