/*
 * A compiled-XAML popup page whose close handler dismisses the topmost popup through the popup
 * plugin's shared navigation service.
 */
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomActionSheet : PopupPage
    {
        public CustomActionSheet()
        {
            InitializeComponent();
        }

        private void OnClose(object sender, EventArgs e)
        {
            // The returned task is not awaited, so the handler returns before the popup finishes
            // closing.
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }
    }
}
