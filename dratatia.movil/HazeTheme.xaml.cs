/*
 * Resource dictionary whose theme resources are declared in its paired XAML.
 */
using Xamarin.Forms;

namespace dratatia.movil
{
    public partial class HazeTheme : ResourceDictionary
    {
        public HazeTheme()
        {
            // Loads the XAML-declared resources into this dictionary.
            InitializeComponent();
        }
    }
}
