/*
 * Partial class behind a XAML resource dictionary; its constructor loads the XAML-declared
 * resources.
 */
using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    public partial class VideoPlayerResources : ResourceDictionary
    {
        public VideoPlayerResources()
        {
            // Without this call the dictionary holds none of its XAML resources.
            InitializeComponent();
        }
    }
}
