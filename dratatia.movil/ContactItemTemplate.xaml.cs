/*
 * Code-behind for a Xamarin.Forms view whose layout comes from its XAML markup.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    public partial class ContactItemTemplate : ContentView
    {
        public ContactItemTemplate()
        {
            // Loads the XAML-defined elements; they don't exist until this call runs.
            InitializeComponent();
        }
    }
}
