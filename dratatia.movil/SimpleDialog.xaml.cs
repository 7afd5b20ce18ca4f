/*
 * A popup page whose close handler pops the topmost popup off the shared Rg.Plugins popup
 * navigation stack.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleDialog : PopupPage
    {
        public SimpleDialog()
        {
            InitializeComponent();
        }
        void OnClose(object sender, EventArgs e)
        {
            // PopAsync is not awaited, so the handler returns before the popup's removal
            // completes.
            PopupNavigation.Instance.PopAsync();
        }
    }
}
