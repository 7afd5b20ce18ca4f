/*
 * Popup dialog built from compiled XAML, which closes itself through the shared popup navigation
 * stack.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace dratatia.movil {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class IrregularDialog : Rg.Plugins.Popup.Pages.PopupPage {
        public IrregularDialog () {
            InitializeComponent ();
        }

        private void OnClose(object sender, System.EventArgs e) {
            // Animates out whichever popup is on top, which is this dialog only while it is
            // topmost.
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
