/*
 * A Xamarin.Forms resource dictionary whose entries are loaded when constructed.
 */
using Xamarin.Forms;

namespace dratatia.movil
{
    public partial class BlackSunTheme : ResourceDictionary
    {
        public BlackSunTheme()
        {
            // Populates the dictionary's resources.
            InitializeComponent();
        }
    }
}
