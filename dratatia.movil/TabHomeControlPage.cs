/*
 * A Xamarin.Forms page whose constructor only loads the layout declared in its XAML counterpart.
 */
using dratatia.movil.Controls;
using dratatia.movil.Models;
using dratatia.movil.Services;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    public partial class TabHomeControlPage : ContentPage
    {
        public TabHomeControlPage()
        {
            // Builds the XAML-declared elements; code must not touch them before this call.
            InitializeComponent();
        }
    }
}
