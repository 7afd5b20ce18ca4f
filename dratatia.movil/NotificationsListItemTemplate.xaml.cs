/*
 * A Xamarin.Forms content view whose layout is declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil {
    public partial class NotificationsListItemTemplate : ContentView {
        public NotificationsListItemTemplate() {
            // Builds the controls declared in the paired XAML file.
            InitializeComponent();
        }
	}
}
