/*
 * Code-behind for a popup dialog whose close handler dismisses the topmost popup.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleDialogNoTitleInverse
    {
        public SimpleDialogNoTitleInverse()
        {
            InitializeComponent();
        }

        private void OnClose(object sender, EventArgs e)
        {
            // Pops whichever popup is topmost on the shared popup navigation stack, with
            // animation.
            PopupNavigation.Instance.PopAsync(true);
        }

    }
}
