/*
 * Page that builds its XAML layout when constructed and removes its own triggers once hidden.
 */
using Xamarin.Forms;

namespace dratatia.movil {
    public partial class DashboardCarouselPage : ContentPage {
        public DashboardCarouselPage() {
            InitializeComponent();
        }

        protected override void OnDisappearing() {
            base.OnDisappearing();
            // If this same instance is shown again, it runs without these triggers, since the
            // constructor does not re-run.
            Triggers.Clear();
        }
    }
}
