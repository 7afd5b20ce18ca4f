/*
 * Xamarin.Forms view whose constructor builds its layout from the paired XAML markup.
 */
using Xamarin.Forms;

namespace dratatia.movil
{
    public partial class ProductsCatalogItemTemplate : ContentView
    {
        public ProductsCatalogItemTemplate()
        {
            InitializeComponent();
        }
    }
}
