/*
 * Resource dictionary whose contents are defined in its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    public partial class CabernetLightTheme : ResourceDictionary
    {
        public CabernetLightTheme()
        {
            // Loads the XAML-declared resources into this dictionary.
            InitializeComponent();
        }
    }    
}
